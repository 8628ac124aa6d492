/*
 * Shows one page of an asset's events, filtered by source. Page_Init reads the source and start
 * values from the request and passes start and the page size 20, with the asset id and source, to
 * the web50getEvents call. It then fetches the asset's source list, adds a first entry and binds
 * the list to the source dropdown.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using LS;
using LS.Enums;
using System.Web.SessionState;
using ASP;

public class events : NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    public int reclength = 20;
    public string recsource;
    public int start;
    public DataTable DsEvents;
    public DataTable rstsource;

    /// <summary>
    /// Bound to the markup control that has the same ID.
    /// </summary>
    protected DropDownList source;

    protected void Page_Init(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.AssetAccess);

        if (Request["source"] == null)
            recsource = "%";
        else
            recsource = Request["source"];

        // A non-numeric or overflowing start falls back to 0, and the check below also clamps
        // negative values, so start=abc and start=-5 both give 0.
        if (Request["start"] != null)
        {
            try
            {
                start = Convert.ToInt32(Request["start"]);
            }
            catch (Exception)
            {
                start = 0;
            }
        }

        if (start <= 0)
            start = 0;

        DsEvents = DB.ExecuteObject("web50getEvents",
            start, reclength, true,
            DB.NewDBParameter("@comp", Request["AssetID"]),
            DB.NewDBParameter("@source", recsource)
        );
        
        rstsource = DB.ExecuteObject("web50getsources", true, DB.NewDBParameter("@comp", Request["AssetID"]));            
        DataRow rw = rstsource.NewRow();
        rw["sourcename"] = "All sources";
        // The added row is placed first, and its other columns stay null.
        rstsource.Rows.InsertAt(rw, 0);

        source.DataSource = rstsource;
        // The indexer finds the column without regard to case, and ColumnName returns the column's
        // actual spelling for both text and value.
        source.DataTextField = rstsource.Columns["Sourcename"].ColumnName;
        source.DataValueField = rstsource.Columns["Sourcename"].ColumnName;
        source.DataBind();
        source.SelectedValue = recsource;
    }

    new protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    new protected global_asax ApplicationInstance
    {
        get
        {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }
}
