/*
 * Builds the cloud-link summary page after a site-settings permission check. Page_Load reads every
 * scan server row through a cached query and fetches the cloud configuration, then
 * GetCloudConfigOverView combines them into the CloudConfigOverView object the markup renders. The
 * sync server counts as up only when a row matching the configured scanning server name has a
 * parseable last-poll time less than 90 seconds behind the database clock.
 */
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using static LS.Models.Cloud.CloudConfigOverview;
using LS.Models.Cloud;
using System;
using System.Data;
using LS.Models;
using LS.Authentication;

public partial class configuration_LinkWithCloudSite_CloudOverview : LS.NoViewStatePage
{
    public CloudConfigOverview CloudConfigOverView;

    /// <summary>
    /// Static, so one controller instance serves every request to this page.
    /// </summary>
    private static readonly CloudConfigurationController CloudConfigurationController = new CloudConfigurationController(new CloudConfigurationRepository());

    protected void Page_Load(object sender, System.EventArgs e)
	{
		LS.User.Current().CheckRoleRedirect(Permission.ManageSiteSettings);

		//no parameterized queries 
        DataTable scanServers = DB.GetDataFromCache(false, 30, "Web60scanServers", "SELECT * FROM tsysASServers ORDER BY Servername");
        var cloudConfig = CloudConfigurationController.GetConfiguration();

        CloudConfigOverView = GetCloudConfigOverView(cloudConfig, scanServers);
    }

    private static CloudConfigOverview GetCloudConfigOverView(CloudConfiguration cloudConfig, DataTable scanServers)
    {
        if (cloudConfig == null)
        {
            // With no configuration the page gets a null overview, so the markup must handle null.
            return null;
        }

        var syncingServerIsUp = false;
        foreach (DataRow scanServer in scanServers.Rows)
        {
            // The initial value is always overwritten by TryParse; if the matching row's time
            // fails to parse, the loop keeps looking at later rows.
            DateTime serviceLastPolled = DateTime.Now;
            if (scanServer["ServerName"].ToString() == cloudConfig.ScanningServerName && DateTime.TryParse(scanServer["ServiceLastPolled"].ToString(), out serviceLastPolled))
            {
                // The poll time is measured against the database clock; a poll 60 seconds before
                // it gives -60 and counts as up, 120 seconds before gives -120 and counts as down.
                syncingServerIsUp = ((serviceLastPolled - DB.GetDBDate()).TotalSeconds > -90);
                break;
            }
        }

        return new CloudConfigOverview()
        {
            SiteName = cloudConfig.ClientName,
            InstallationName = cloudConfig.InstallationName,
            SyncServer = cloudConfig.ScanningServerName,
            SyncServerStatus = syncingServerIsUp,
            Status = cloudConfig.GetSyncStatus(),
            WebsiteUrl = LecSettings.GetCurrentConfigOrMain().WebSiteUrl
        };
    }
}
