/*
 * Fetches two event tables for one asset's summary, running web50getEvent1comp and
 * web50eventsummary with the AssetID query value bound to @comp, after a Read permission check.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.Enums;
using LS.Controllers;
using LS.DAL;

public partial class Asset_Summary_EventlogEntries : NoViewStatePage {
    public DataTable DsEventLogs = new DataTable();
    public DataTable DsEvents = new DataTable();

    protected void Page_Load(object sender, EventArgs e) {
        User.Current().CheckRoleRedirect(Permission.Read);
        int assetId = int.Parse(Request["AssetID"]);

        // Both calls take the same asset id; int.Parse throws above if AssetID is missing.
        DsEventLogs = DB.ExecuteObject(@"web50getEvent1comp", true, DB.NewDBParameter("@comp", assetId));
        DsEvents = DB.ExecuteObject(@"web50eventsummary", true, DB.NewDBParameter("@comp", assetId));
    }
}
