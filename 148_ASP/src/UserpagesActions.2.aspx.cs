/*
 * Returns one HTML fragment, chosen by the "action" request value, for an action or administrator
 * configuration popup. FrameworkInitialize builds the control tree: two forms, with seven input
 * controls inside Form1. It then installs render delegates that write markup around those children
 * by index. On the first (non-postback) request the page writes one of three things: the
 * action-definition form, the administrator form (prefilled from tsysadmins when an id is given)
 * or a sortable, filterable table of administrators. Each render method finds its children by
 * their position in the Controls collection, so the order in which the builders add them is part
 * of the page's contract.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using LS;
    
    
public partial class Configuration_UserPages_UserpagesActions : LS.NoViewStatePage
{

    /// <summary>
    /// Builds the whole control tree and then enables request validation. Every Request[...] read
    /// during rendering happens after this, so those reads are checked.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        __BuildControlTree(this);
        // Marks the request collections for validation, so later reads of values such as "action",
        // "sort" or "dom" are checked when they are read.
        Request.ValidateInput();
    }

    private void __BuildControlTree(Configuration_UserPages_UserpagesActions __ctrl)
    {
        // Every fragment is written as UTF-8, and view state is switched off, so no view-state
        // field is needed to rebuild the controls.
        __ctrl.ResponseEncoding = "utf-8";
        __ctrl.EnableViewState = false;
        __ctrl.EnableEventValidation = false;
        // Culture is set up before any control is built, so controls created afterwards pick up
        // the request's culture.
        InitializeCulture();

        global::System.Web.UI.HtmlControls.HtmlForm __form1;

        // Form1 is added first and Form2 second, which makes them Controls[0] and Controls[1] for
        // __Render__control1.
        __form1 = __BuildControlForm1();
        ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__form1);

        global::System.Web.UI.HtmlControls.HtmlForm __form2;

        __form2 = __BuildControlForm2();
        ((global::System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__form2);

        // With a render delegate set, the page no longer renders its children in sequence. Only
        // the form that __Render__control1 picks is written.
        __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(__Render__control1));
    }

    /// <summary>
    /// Picks the output from the "action" request value, and only when the request is not a
    /// postback; a postback produces an empty body. For example, action=actallowedadminadd renders
    /// only Form2, and an unknown action writes nothing but the headers.
    /// </summary>
    private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
        this.Response.CacheControl = "no-cache";
        this.Response.AddHeader("Pragma", "no-cache");
        this.Response.Expires = -1;

        if (!IsPostBack && Request["action"] == "adduseraction")
        {
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n");
        }
        else if (!IsPostBack && Request["action"] == "actallowedadminadd")
        {
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n");
        }

        // This is a separate if rather than a third else branch. The three action values differ,
        // though, so at most one block runs per request.
        if (!IsPostBack && Request["action"] == "getallowedadmins")
        {
            __w.Write("\r\n    <table class=\"configtable\" id=\"tblallowedadmins\">\r\n        <thead>\r\n            <tr style=\"background-image: url('");
            __w.Write(General.PathPrefix());
            __w.Write("images/topbar.png');\">\r\n                <th class=\"lock\"></th>\r\n                <th class=\"dummy\"></th>\r\n                <th style=\"cursor: pointer\" class=\"adminsort ");
            // Marks the column the list is sorted by. For example, sort=2&order=asc gives the
            // Domain/Computer header the classes "adminsort sorting_asc". The order value is
            // HTML-encoded because it is echoed straight from the request.
            if (Request["sort"] == "2")
            {
                __w.Write("sorting_");
                __w.Write(global::System.Web.HttpUtility.HtmlEncode(Request["order"]));
            }
            __w.Write("\">Domain/Computer</th>\r\n                <th style=\"cursor: pointer\" class=\"adminsort ");
            if (Request["sort"] == "3")
            {
                __w.Write("sorting_");
                __w.Write(global::System.Web.HttpUtility.HtmlEncode(Request["order"]));
            }
            __w.Write("\">Administrator Name</th>\r\n                <th width=\"16\"></th>\r\n                <th width=\"16\"></th>\r\n            </tr>\r\n            <tr>\r\n                <th class=\"lock\">&nbsp;</th>\r\n                <th class=\"dummy\"></th>\r\n                <th><input type=\"text\" class=\"filtercol\" id=\"domfilter\" value=\"");
            // The filter boxes echo the current "dom" and "name" request values, so the filters
            // typed by the user survive each reload of the table.
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(Request["dom"]));
            __w.Write("\"></th>\r\n                <th><input type=\"text\" class=\"filtercol\" id=\"namefilter\" value=\"");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(Request["name"]));
            __w.Write("\"></th>\r\n                <th width=\"16\"></th>\r\n                <th width=\"16\"></th>\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n            ");

            // Writes one row per record in DsAdmins. Each row's ID is written into the hidden ID
            // cell and into the rel attribute of the edit and delete links, so client code can
            // tell which record a link targets.
            foreach (DataRow r in DsAdmins.Rows)
            {
                __w.Write("\r\n                <tr>\r\n                    <td class=\"lock\">\r\n                        <img src=\"");
                __w.Write(General.PathPrefix());
                __w.Write("images/administrator.png\" alt=\"\" width=\"16\" height=\"16\" />\r\n                    </td>\r\n                    <td axis=\"ID\" class=\"dummy lock\">");
                __w.Write(global::System.Web.HttpUtility.HtmlEncode(r["ID"]));
                __w.Write("</td>\r\n                    <td axis=\"Domain\" class=\"lock\">");
                __w.Write(global::System.Web.HttpUtility.HtmlEncode(r["Domain"]));
                __w.Write("</td>\r\n                    <td axis=\"AdminName\" class=\"lock\">");
                __w.Write(global::System.Web.HttpUtility.HtmlEncode(r["AdminName"]));
                __w.Write("</td>\r\n                    <td class=\"lock secondlast\">\r\n                        <a href=\"#\" class=\"editadmin\" rel=\"");
                __w.Write(global::System.Web.HttpUtility.HtmlEncode(r["ID"]));
                __w.Write("\" title=\"Edit adminisitrator\"><img alt=\"\" src=\"");
                __w.Write(General.PathPrefix());
                __w.Write("images/edit.png\" width=\"16\" height=\"16\"/></a>\r\n                    </td>\r\n                    <td style=\"text-align: center;\" class=\"lock\">\r\n                        <a rel=\"");
                __w.Write(global::System.Web.HttpUtility.HtmlEncode(r["ID"]));
                __w.Write("\" class=\"deladmin\" href=\"#\"><img src=\"");
                __w.Write(General.PathPrefix());
                __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a>\r\n                    </td>\r\n                </tr>\r\n            ");
            }

            __w.Write("\r\n        </tbody>\r\n    </table>\r\n    <input type=\"hidden\" id=\"adminscount\" value=\"");
            // Writes count into the hidden input adminscount after the table.
            __w.Write(count);
            __w.Write("\"/>\r\n");
        }
    }

    /// <summary>
    /// Creates the Description textbox, stores it in the Description field, applies the page's
    /// skin, and marks it "required" with a fixed width of 240px.
    /// </summary>
    protected TextBox __BuildControlDescription()
    {
        TextBox ctrl;
        // Because the condition is a constant false, the textbox is always created directly with
        // new.
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
        }
        else {
            ctrl = new global::System.Web.UI.WebControls.TextBox();
        }

        Description = ctrl;
        ctrl.ApplyStyleSheetSkin(this);
        ctrl.CssClass = "required";
        ctrl.ID = "Description";
        ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("style", "width:240px;");
        return ctrl;
    }


    protected TextBox __BuildControlaAction()
    {
        TextBox ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
        }
        else {
            ctrl = new global::System.Web.UI.WebControls.TextBox();
        }

        // aAction is built the same way as Description: required, 240px wide, and exposed through
        // its field.
        aAction = ctrl;
        ctrl.ApplyStyleSheetSkin(this);
        ctrl.CssClass = "required";
        ctrl.ID = "aAction";
        ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("style", "width:240px;");
        return ctrl;
    }

    protected TextBox __BuildControlSortorder()
    {
        TextBox ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
        }
        else {
            ctrl = new global::System.Web.UI.WebControls.TextBox();
        }

        Sortorder = ctrl;
        ctrl.ApplyStyleSheetSkin(this);
        // The classes "required digits" mark the field as a required whole number. Its default
        // value is 1000 until the user changes it.
        ctrl.CssClass = "required digits";
        ctrl.ID = "Sortorder";
        ctrl.Text = "1000";
        ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("style", "width:60px;");
        return ctrl;
    }

    protected CheckBox __BuildControlEnabled()
    {
        CheckBox ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
        }
        else {
            ctrl = new global::System.Web.UI.WebControls.CheckBox();
        }

        Enabled = ctrl;
        ctrl.ApplyStyleSheetSkin(this);
        ctrl.ID = "Enabled";
        ctrl.Text = "Enabled";
        // Enabled is the only checkbox that starts checked. Confirmation, Advanced and ishyperlink
        // start unchecked.
        ctrl.Checked = true;
        
    return ctrl;
    }

    protected CheckBox __BuildControlConfirmation()
    {
        CheckBox ctrl;
        if (false) // Mono has no HttpRuntime.WebObjectActivator
        {
            ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
        }
        else
        {
            ctrl = new global::System.Web.UI.WebControls.CheckBox();
        }

        Confirmation = ctrl;
        ctrl.ApplyStyleSheetSkin(this);
        ctrl.ID = "Confirmation";
        ctrl.Text = "Ask for confirmation";

        return ctrl;
    }

    protected CheckBox __BuildControlAdvanced()
    {
        CheckBox ctrl;
        if (false) // Mono has no HttpRuntime.WebObjectActivator
        {
            ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
        }
        else
        {
            ctrl = new global::System.Web.UI.WebControls.CheckBox();
        }

        Advanced = ctrl;
        ctrl.ApplyStyleSheetSkin(this);
        ctrl.ID = "Advanced";
        ctrl.Text = "Advanced action";

        return ctrl;
    }
    protected CheckBox __BuildControlishyperlink()
    {
        CheckBox ctrl;
        if (false) // Mono has no HttpRuntime.WebObjectActivator
        {
            ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
        }
        else
        {
            ctrl = new global::System.Web.UI.WebControls.CheckBox();
        }

        ishyperlink = ctrl;
        ctrl.ApplyStyleSheetSkin(this);
        ctrl.ID = "ishyperlink";
        ctrl.Text = "Render as Hyperlink";

        return ctrl;
    }
    /// <summary>
    /// Builds Form1 with the popup class. Its seven children are added in the fixed order
    /// Description, aAction, Sortorder, Enabled, Confirmation, Advanced, ishyperlink, which makes
    /// their indexes 0 to 6 in __RenderForm1. Inserting or reordering a child here moves every
    /// later index and makes the labels render beside the wrong control.
    /// </summary>
    protected HtmlForm __BuildControlForm1()
    {
        HtmlForm ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
        }
        else {
            ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
        }

        Form1 = ctrl;
        ctrl.ID = "Form1";
        ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("class", "frmConfigPopup");
        
        global::System.Web.UI.WebControls.TextBox __ctrl;

        __ctrl = __BuildControlDescription();
        ((global::System.Web.UI.IParserAccessor)(ctrl)).AddParsedSubObject(__ctrl);

        global::System.Web.UI.WebControls.TextBox __ctrl1;

        __ctrl1 = __BuildControlaAction();
        ((global::System.Web.UI.IParserAccessor)(ctrl)).AddParsedSubObject(__ctrl1);

        global::System.Web.UI.WebControls.TextBox __ctrl2;

        __ctrl2 = __BuildControlSortorder();
        ((global::System.Web.UI.IParserAccessor)(ctrl)).AddParsedSubObject(__ctrl2);

        global::System.Web.UI.WebControls.CheckBox __ctrl3;

        __ctrl3 = __BuildControlEnabled();
        ((global::System.Web.UI.IParserAccessor)(ctrl)).AddParsedSubObject(__ctrl3);

        global::System.Web.UI.WebControls.CheckBox __ctrl4;

        __ctrl4 = __BuildControlConfirmation();
        ((global::System.Web.UI.IParserAccessor)(ctrl)).AddParsedSubObject(__ctrl4);

        global::System.Web.UI.WebControls.CheckBox __ctrl5;

        __ctrl5 = __BuildControlAdvanced();
        ((global::System.Web.UI.IParserAccessor)(ctrl)).AddParsedSubObject(__ctrl5);

        global::System.Web.UI.WebControls.CheckBox __ctrl6;

        __ctrl6 = __BuildControlishyperlink();
        ((global::System.Web.UI.IParserAccessor)(ctrl)).AddParsedSubObject(__ctrl6);
        // The delegate takes over Form1's rendering, so the children appear only where
        // __RenderForm1 writes them out by index.
        ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(__RenderForm1));

        return ctrl;
    }

    /// <summary>
    /// Writes the labelled layout for the action form. The Icon dropdown is plain HTML, not a
    /// server control, so its choice is submitted as the form field "Icon".
    /// </summary>
    private void __RenderForm1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
        __w.Write("\r\n    \r\n    <label style=\"width:80px;\">Description: </label>\r\n    ");
        parameterContainer.Controls[0].RenderControl(__w);
        __w.Write("\r\n    <br class=\"clear\" />\r\n    <label style=\"width:80px;\">Action: </label>\r\n    ");
        parameterContainer.Controls[1].RenderControl(__w);
        __w.Write("\r\n    <br class=\"clear\" />\r\n\r\n    <label style=\"width:80px;\">Icon: </label>\r\n    \r\n    <select title=\"Icon\" name=\"Icon\" style=\"width:240px;\">\r\n    ");

    // Lists every file in the application's actions folder as an icon option. If that folder does
    // not exist, GetFiles throws, and the fragment fails partway through.
    DirectoryInfo info = new DirectoryInfo(Server.MapPath("~/actions"));
    foreach (FileInfo fInfo in info.GetFiles())
    {
        // Thumbs.db is skipped so that only real files are offered as icons. Every other file name
        // becomes an option, HTML-encoded both as the value and as the text.
        if (fInfo.Name != "Thumbs.db")
        {
            
            __w.Write("\r\n\r\n        <option value=\"");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(fInfo.Name));
            __w.Write("\" ");

            // action.gif is preselected. If no such file exists, no option is marked and the
            // browser shows the first one.
            if (fInfo.Name == "action.gif") {
                __w.Write(" selected=\"selected\" ");
            }
            __w.Write(" >");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(fInfo.Name));
            __w.Write("</option>\r\n    ");

        }
    }

            __w.Write("\r\n\t                                \r\n\t                               \r\n    </select>\r\n\r\n    <br class=\"clear\" />\r\n    <label style=\"width:80px;\">Sort order: </label>\r\n    ");
            // Indexes 2 to 6 follow the order the children were added in __BuildControlForm1:
            // Sortorder, Enabled, Confirmation, Advanced, ishyperlink.
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n    <br class=\"clear\" />\r\n        ");
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n        <br class=\"clear\"/>\r\n        ");
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n        <br class=\"clear\"/>\r\n        ");
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n        <br class=\"clear\"/>\r\n        ");
            parameterContainer.Controls[6].RenderControl(__w);
            // The list of action parameters is fixed text shown to the user. Nothing here replaces
            // those placeholders.
            __w.Write("\r\n        <br class=\"clear\"/>\r\n\r\n<br />\r\n\r\n\r\n  <table border=\"0\" cellspacing=\"0\" cellpadding=\"1\">\r\n          <tr>\r\n            <td valign=\"top\"><strong>Action parameters:</strong></td>\r\n            <td valign=\"top\">{actionpath},{username},{userdomain},{displayname}<br />\r\n            {telephone},{fax},{mobile},{email},{ou},{cn}</td>\r\n          </tr>\r\n  </table>\r\n");
    }

    /// <summary>
    /// Form2 has no child controls. Its fields are written as raw inputs by __RenderForm2, so their
    /// values arrive as the form fields "Domain" and "AdminName".
    /// </summary>
    protected HtmlForm __BuildControlForm2()
    {
        HtmlForm ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
        }
        else {
            ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
        }

        Form2 = ctrl;
        ctrl.ID = "Form2";
        ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("class", "frmConfigPopup");
        ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(__RenderForm2));

        return ctrl;
    }


    private void __RenderForm2(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
        __w.Write("\r\n        ");



        DataTable ds;
        // A missing id and id=0 are treated alike: an empty table means the add form shows blank
        // fields. The empty DataTable, rather than null, lets the Rows.Count checks below run
        // without a separate branch.
        if ((Request["id"] ?? "0") == "0")
        {
            ds = new DataTable();
        }
        else
        {
            // The id is passed as the @ID parameter, not joined into the SQL text. If no row
            // matches, the result has no rows and the form renders blank, exactly as for a new
            // administrator.
            string sql = "SELECT * FROM tsysadmins WHERE ID = @ID";
            ds = DB.ExecuteDataset(sql,
                DB.NewDBParameter("@ID", Request["id"])
            );
        }


        __w.Write("\r\n        <table>\r\n            <tbody>\r\n                <tr>\r\n                    <td><label for=\"Domain\" style=\"width:140px;\">Domain or Computer: </label></td>\r\n                    <td><input type=\"text\" id=\"Domain\" name=\"Domain\" style=\"width:240px;\" class=\"required\" value=\"");
        // Only the first row is used. A DBNull value converts to an empty string, and the value is
        // attribute-encoded because it sits inside a quoted value attribute.
        __w.Write(global::System.Web.HttpUtility.HtmlAttributeEncode(ds.Rows.Count > 0 ? Convert.ToString(ds.Rows[0]["Domain"]) : ""));
        __w.Write("\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td><label for=\"AdminName\" style=\"width:140px;\">Administrator account: </label></td>\r\n                    <td><input type=\"text\" id=\"AdminName\" name=\"AdminName\" style=\"width:240px;\" class=\"required\" value=\"");
        __w.Write(global::System.Web.HttpUtility.HtmlAttributeEncode(ds.Rows.Count > 0 ? Convert.ToString(ds.Rows[0]["AdminName"]) : ""));
        __w.Write("\"/></td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n        <br class=\"clear\" />\r\n    ");

    }

    /// <summary>
    /// Each control field below is set by its builder method while FrameworkInitialize runs, and is
    /// null before that.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

    protected global::System.Web.UI.WebControls.TextBox Description;

    protected global::System.Web.UI.WebControls.TextBox aAction;

    protected global::System.Web.UI.WebControls.TextBox Sortorder;

    protected global::System.Web.UI.WebControls.CheckBox Enabled;

    protected global::System.Web.UI.WebControls.CheckBox Confirmation;

    protected global::System.Web.UI.WebControls.CheckBox Advanced;

    protected global::System.Web.UI.WebControls.CheckBox ishyperlink;

    protected global::System.Web.UI.HtmlControls.HtmlForm Form2;


}
