/*
 * Master page for scanning pages that, on each load, runs the current user's website access check,
 * sets IsAssetRadar when the "det" request value names either asset radar log, and reloads
 * ReportAmounts for content pages to read.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Scanning_Scanning : System.Web.UI.MasterPage
{
    public bool IsAssetRadar = false;
    public int[] ReportAmounts;

    protected DefaultProfile Profile => (DefaultProfile) Context.Profile;

    protected ASP.global_asax ApplicationInstance => (ASP.global_asax) Context.ApplicationInstance;

    public new ASP.main_master Master => (ASP.main_master) base.Master;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();

        // A missing or empty "det" value leaves IsAssetRadar false.
        if (!string.IsNullOrEmpty(Request["det"]))
        {
            if (Request["det"] == "web50AssetRadarLogForServer" || Request["det"] == "web50AssetRadarLogForAllServers")
            {
                IsAssetRadar = true;
            }
        }

        ReportAmounts = LS.General.GetReportAmounts();
    }

    /// <summary>
    /// The initializer runs at construction, before Page_Load.
    /// </summary>
    public string url = LS.Utils.GetEncodedQueryString();
}
