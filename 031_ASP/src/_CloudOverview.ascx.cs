/*
 * Builds a summary of the cloud link for display. After a SuperAdmin check it reads the scan
 * server table through a cached query and loads the cloud configuration. It then flags the
 * configured sync server as active when its last poll is recent against the database clock.
 */
using System;
using System.Data;
using Miletra.Logic;

public partial class configuration_LinkWithCloudSite_CloudOverview : LS.NoViewStatePage
{
    /// <summary>
    /// Static, so a single controller instance is shared by every request to this page.
    /// </summary>
    private static readonly LS.Controllers.CloudConfigurationController CloudConfigurationController = new LS.Controllers.CloudConfigurationController(new LS.DAL.CloudConfigurationRepository());

    public LS.Models.Cloud.CloudConfigOverview CloudConfigOverView;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.SuperAdmin);

        var scanServers = LS.DB.GetDataFromCache(false, 30, "Web60scanServers", "SELECT * FROM tsysASServers ORDER BY Servername");
        var cloudConfig = CloudConfigurationController.GetConfiguration("", false);
        this.CloudConfigOverView = GetCloudConfigOverView(cloudConfig, scanServers);
    }

    private static LS.Models.Cloud.CloudConfigOverview GetCloudConfigOverView(LS.Models.Cloud.CloudConfiguration cloudConfig, DataTable scanServers)
    {
        // Without a configuration there is nothing to summarise, so null is returned and no rows
        // are examined.
        if (cloudConfig == null) return null;

        bool active = false;
        foreach (DataRow row in scanServers.Rows)
        {
            DateTime lastPolled = DateTime.Now;
            // Only rows named after the configured sync server count; an unparseable
            // ServiceLastPolled skips that row and leaves active false.
            if (row["ServerName"].ToString() == cloudConfig.ScanningServerName
                && DateTime.TryParse(row["ServiceLastPolled"].ToString(), out lastPolled))
            {
                // Consider sync server active if last polled within last 90 seconds
                active = (lastPolled - LS.DB.GetDBDate()).TotalSeconds > -90;
                // Stops at the first match with a valid timestamp; for example, a poll 60 seconds
                // before the database time gives -60, which is above -90, so active is true.
                break;
            }
        }

        return new LS.Models.Cloud.CloudConfigOverview
        {
            SiteName = cloudConfig.ClientName,
            InstallationName = cloudConfig.InstallationName,
            SyncServer = cloudConfig.ScanningServerName,
            SyncServerStatus = active,
            Status = cloudConfig.GetSyncStatus(),
            WebsiteUrl = LS.Authentication.LecSettings.GetCurrentConfigOrMain().WebSiteUrl
        };
    }
}
