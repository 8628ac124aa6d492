/*
 * Shows one page of event log entries for the asset in the AssetID request value, optionally
 * filtered by source, and fills the source drop-down. All the work runs in Page_Init. It reads
 * source and start from the request and asks web50getEvents for reclength rows beginning at start.
 * It then binds the list returned by web50getsources, with an "All sources" row added at the top.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.SQL_Server;
using LS.WS;


public partial class events:LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    protected void Page_Init(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Enums.Permission.ViewAssetInformation);

        // With no source in the request, the filter defaults to %.
        if (Request["source"] == null)
        {
            recsource = "%";
        }
        else
        {
            recsource = Request["source"];
        }
        
        if (Request["start"] != null)
        {
            try
            {
                start = Convert.ToInt32(Request["start"]);
            }
            catch (Exception)
            {
                // A start value that is not a number or is too large falls back to 0 instead of
                // failing the request.
                start = 0;
            }
        }

        // Clamps negative offsets: start=-20 becomes 0. A missing start keeps the field's default
        // of 0.
        if (start <= 0) start = 0;
        
        DsEvents = DB.ExecuteObject("web50getEvents", start, reclength, true, DB.NewDBParameter("@comp", Request["AssetID"]),
            DB.NewDBParameter("@source", recsource));
        rstsource = DB.ExecuteObject("web50getsources", true, DB.NewDBParameter("@comp", Request["AssetID"]));

        // The extra row is inserted at index 0 so it shows first; only its sourcename column is
        // set.
        var dataRow = rstsource.NewRow();
        dataRow["sourcename"] = "All sources";
        rstsource.Rows.InsertAt(dataRow, 0);

        source.DataSource = rstsource;
        source.DataTextField = rstsource.Columns["Sourcename"].ColumnName;
        source.DataValueField = rstsource.Columns["Sourcename"].ColumnName;
        source.DataBind();
        // Sets the selection to the request's filter value, or to % when no source was sent.
        source.SelectedValue = recsource;
    }
    
    /// <summary>
    /// Page size sent to web50getEvents together with the start offset.
    /// </summary>
    public int reclength = 20;
    public string recsource;
    public int start;
    public DataTable DsEvents;
    public DataTable rstsource;
    
    protected DropDownList source;

}
