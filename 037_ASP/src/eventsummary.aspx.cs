/*
 * Shows an event summary widget whose settings are stored as JavaScript text in the widgetstate
 * table, keyed by the eventsummaryid parameter. On a normal load, Page_Load reads that text, or
 * stores a default for a new widget. LoadContent then reads the text again and parses it with
 * LS.JSParser. It turns the domain, role and days values into parameters for the
 * getdetaileventsummaryWork command and keeps its first table in result. Save_Click writes new
 * state text from the edit form and tells the parent page to refresh.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Utility;
using net.miletra.db;
using OleDB = LS.OpenSQLDB.OleDB;
using System.Data;

public partial class Controls_eventsummary : System.Web.UI.Page
{
    /// <summary>
    /// State holds the raw stored text and is set only on a normal load with an id, never on
    /// refresh.
    /// </summary>
    public string State;
    public string TabControlID;
    protected DataTable result;
    /// <summary>
    /// These are filled by LoadContent from the parsed state and keep their defaults when no id is
    /// sent or the stored text is empty.
    /// </summary>
    protected string displaydomainrole;
    protected string domain;
    protected int dayss;
    protected int thedomainrole;
    protected void Page_Load(object sender, EventArgs e)
    {

        UserSecurity ut = new UserSecurity();
        if (!ut.AllowAccessTo("PermissionPages")) Response.Redirect("../secure.aspx");

        if (Request.Params["refresh"] != null)
        {
            this.Hide("");
            if (Request.Params["eventsummaryid"] != null)
                this.LoadContent();
        }
        else
        {
            // Without an id, no state is read or created, and LoadContent leaves result unset.
            if (Request.Params["eventsummaryid"] != null)
            {
                string query = "SELECT statedata FROM widgetstate WHERE widgetid=@id";
                DataTable dt = LSOpensqlDB.Default.db.GetDataTable(query, new OleDB("id", Request.Params["eventsummaryid"].ToString()));
                if (dt.Rows.Count > 0)
                    State = dt.Rows[0][0].ToString();
                else
                {
                    // A new widget gets a default state whose display name comes from the
                    // strSourceName resource, and it is saved at once so later loads find a row.
                    string defaultState = "function net_miletra_domainrole() {return formToJson('widgetform');}";
                    defaultState += "\nfunction net_miletra_domainroleName() {return 'Sourcename';}";
                    defaultState += "\nfunction net_miletra_domainroleDisplayName() {return '" + ResManager.LoadKey("strSourceName") + "';}";
                    State = defaultState;

                    string insertQueryState = "INSERT INTO widgetstate (statedata, widgetid) VALUES(@state, @widgetid)";
                    LSOpensqlDB.Default.db.Execute(insertQueryState, new OleDB("state", State), new OleDB("widgetid", Request.Params["eventsummaryid"]));
                }
            }

            this.LoadContent();
            this.Show();
        }
    }


    /// <summary>
    /// LoadContent rebuilds this array on each call, while Save_Click uses its own local array of
    /// the same name.
    /// </summary>
    OleDB[] queryValues;

    /// <summary>
    /// Keeps only letters, digits and underscores, so "tab-1 x" becomes "tab1x", and an empty input
    /// gives an empty string.
    /// </summary>
    private static string ElementIdPart(string value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
        foreach (char c in value)
            if (char.IsLetterOrDigit(c) || c == '_') sb.Append(c);
        return sb.ToString();
    }

    public void LoadContent()
    {

        // A posted WidgetID wins over eventsummaryid; Request.Params matches names without regard
        // to case, so Eventsummaryid reads the same value.
        TabControlID = (Request.Form["WidgetID"] != null) ? ElementIdPart(Request.Form["WidgetID"].ToString()) : ((Request.Params["Eventsummaryid"] != null) ? ElementIdPart(Request.Params["Eventsummaryid"].ToString()) : "");

        if (Request.Params["eventsummaryid"] != null)
        {
            /* Get state */
            HECmd cmd = new HECmd("getdetaileventsummaryWork");

            string query = "SELECT statedata FROM widgetstate WHERE widgetid=@id ";
            queryValues = new OleDB[]{
this.GetParameter("statedata", ""),
this.GetParameter("id", "")
}
;
            // GetParameter is given empty values, then statedata is marked null and the id entry
            // takes the widget id that the query binds.
            queryValues[0].isNull = true;
            queryValues[1].value = Request.Params["Eventsummaryid"].ToString();
            DataTable dt = LSOpensqlDB.Default.db.GetDataTable(query, queryValues);
            string s = "";
            if (dt.Rows.Count > 0)
                s = dt.Rows[0][0].ToString();
            else
            {
                // The fallback is stored here too, so a row exists even when a refresh skips the
                // lookup in Page_Load.
                string defaultState = "function net_miletra_domainrole() {return formToJson('widgetform');}";
                defaultState += "\nfunction net_miletra_domainroleName() {return 'Sourcename';}";
                defaultState += "\nfunction net_miletra_domainroleDisplayName() {return '" + ResManager.LoadKey("strSourceName") + "';}";
                s = defaultState;

                string insertQueryState = "INSERT INTO widgetstate (statedata, widgetid) VALUES(@state, @widgetid)";
                LSOpensqlDB.Default.db.Execute(insertQueryState, new OleDB("state", s), new OleDB("widgetid", Request.Params["eventsummaryid"]));

            }

            // Empty stored text skips parsing, so no command runs and result stays unset.
            if (s != "")
            {
                dynamic o = LS.JSParser.ParseObject(s);
                domain = displaydomainrole = "";
                thedomainrole = 0;
                // An empty displaydomainrole is shown as All Machines.
                if (o.net_miletra_domainrole().displaydomainrole == "")
                    displaydomainrole = "All Machines";
                else
                    displaydomainrole = o.net_miletra_domainrole().displaydomainrole;

                // An empty domain sends @sourcename as 1; otherwise the domain goes as a string
                // @domainroleint and is kept in domain.
                if (o.net_miletra_domainrole().domain == "")
                    cmd.Parameters.Add(new HECmdParam("@sourcename", 1));
                else
                {
                    cmd.Parameters.Add(new HECmdParam("@domainroleint", o.net_miletra_domainrole().domain, LuParamType.String));
                    domain = o.net_miletra_domainrole().domain;
                }

                // A domainrole of "0" also sends @sourcename as 1, while any other value must
                // convert to an integer, so "3" gives thedomainrole 3.
                if (o.net_miletra_domainrole().domainrole == "0")
                    cmd.Parameters.Add(new HECmdParam("@sourcename", 1));
                else
                {
                    thedomainrole = Convert.ToInt32(o.net_miletra_domainrole().domainrole);
                    cmd.Parameters.Add(new HECmdParam("@domainroleint", o.net_miletra_domainrole().domainrole, LuParamType.Integer));
                }

                /* Custom parameters */
                string txtLegendFontSizeValue = "9";
                // The legend font size defaults to 9 when the stored value is empty, and it is
                // only used to fill the txtLegendFontSize box.
                if (o.net_miletra_customization.txtLegendFontSize != "")
                    txtLegendFontSizeValue = o.net_miletra_customization.txtLegendFontSize;
                dayss = 0;
                // A stored days of "30" gives dayss 30, and no days value gives 15.
                if (o.net_miletra_customization.days != null)
                    dayss = Convert.ToInt32(o.net_miletra_customization.days);
                else
                    dayss = 15;

                cmd.Parameters.Add(new HECmdParam("@daysback", dayss, LuParamType.Integer));

                txtLegendFontSize.Text = txtLegendFontSizeValue;

                // Errors from the command are caught, so the page still renders with result unset.
                try
                {
                    /* get the result */
                    result = LSOpensqlDB.Default.he.Execute_Reader(cmd).Tables[0];
                }
                catch (Exception ex)
                {

                }

            }
        }
    }




    /// <summary>
    /// Checks validate and the day limit, rewrites the widget's state text, then writes a script
    /// that clicks the parent page's refresh button and closes the edit panel.
    /// </summary>
    protected void Save_Click(object sender, EventArgs e)
    {
        if (!validate()) return;

        // The days text is converted to an integer; values above 90 or longer than three
        // characters show the Strdayssetting error and return before any save.
        string daysback = days.Text.Replace("'", "''");

        /* Validate the data*/
        if (Convert.ToInt32(daysback) > 90 || daysback.Length > 3)
        {
            MessageBox.Show("via widget3", Miletra.resManager.LoadKey("Strdayssetting"), "Widget Error", MessageBox.Icon_Types.Error, MessageBox.Button_Types.OK, this, "widgets/_ErrorContent");
            return;
        }

        // The domain is lowercased, has its single quotes doubled and then passes through
        // Utils.AddSlashes before it goes inside the quoted JavaScript return.
        string domain = (txtdomain.Text) != "" ? txtdomain.Text.ToLower().Replace("'", "''") : "";
        string updateQuery = "UPDATE widgetstate SET statedata = @statedata WHERE widgetID = @widgetID";
        // Both the domainrole and customization functions return formToJson('widgetform'), which
        // LoadContent later reads for domain, role, days and legend size.
        OleDB[] queryValues = { new OleDB("statedata", "function net_miletra_domainrole() {return formToJson('widgetform');}\n" +
        "function net_miletra_domainroleName() {return '" + Utils.AddSlashes(domain) + "';}\n" +
        "function net_miletra_domainroleDisplayName() {if (form.domainrole.selectedIndex == 0) {return domain;} else {return form.domainrole.options[form.domainrole.selectedIndex].text;}}\n" +
        "function net_miletra_customization() {return formToJson('widgetform');}"), new OleDB("widgetID", Request.Params["Eventsummaryid"].ToString()) };

        // Only an existing row is updated, since the row is created when the widget first loads.
        LSOpensqlDB.Default.db.Execute(updateQuery, queryValues);
        /* Refresh the content*/
        Response.Write(@"<script type=""text/javascript"">$('#refreshbutton', window.parent.document).trigger('click'); $('.editpanel').slideUp();</script>");



    }
}
