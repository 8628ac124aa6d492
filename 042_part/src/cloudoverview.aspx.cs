/*
 * Builds a summary of the cloud link for the overview page after checking that the user may change
 * options. It reads the scan server table through a cache and the cloud configuration, then marks
 * the sync server as connected when its last poll is recent against the database clock.
 */
using System;
using LS;
using LS.Models;
using LS.Helpers;
using LS.Controllers;
using LS.Enums;
using LS.Models.ViewModels.Clients;
using LS.Authentication;
using LS.Models.Cloud;
using LS.DAL;

public partial class configuration_LinkWithCloudSite_CloudOverview : LS.NoViewStatePage
{
    /// <summary>
    /// Because the field is static, one controller instance is shared by every request to this
    /// page.
    /// </summary>
    private static readonly CloudConfigurationController CloudConfigurationController = new CloudConfigurationController(new CloudConfigurationRepository());
    
    public CloudConfigOverview CloudConfigOverView;
        
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.ChangeOptions);

        System.Data.DataTable scanServers = DB.GetDataFromCache(false, 30, "Web60scanServers", "SELECT * FROM tsysASServers ORDER BY Servername");
        
        CloudConfiguration cloudConfig = CloudConfigurationController.GetConfiguration();
        
        CloudConfigOverView = GetCloudConfigOverView(cloudConfig, scanServers);
    }

    private static CloudConfigOverview GetCloudConfigOverView(CloudConfiguration cloudConfig, System.Data.DataTable scanServers)
    {
        // With no configuration the page gets a null summary, and the scan server table is not
        // examined.
        if (cloudConfig == null) { return null; }
        
        bool syncServerIsConnected = false;
        
        foreach (System.Data.DataRow dr in scanServers.Rows)
        {
            DateTime result = DateTime.Now;
            // Only a row whose ServerName equals the configured sync server counts, and only if
            // its ServiceLastPolled parses as a date; otherwise the loop goes on and the status
            // stays false.
            if (dr["ServerName"].ToString() == cloudConfig.ScanningServerName && DateTime.TryParse(dr["ServiceLastPolled"].ToString(), out result))
            {
                // A poll less than 90 seconds before the database time counts as connected: 60
                // seconds back gives -60, true; 120 seconds back gives -120, false. A poll time
                // ahead of the database clock also counts as connected.
                syncServerIsConnected = (result - DB.GetDBDate()).TotalSeconds > -90;
                // The first matching row decides, so later rows with the same name are ignored.
                break;
            }
        }

        return new CloudConfigOverview
               {
                       SiteName = cloudConfig.ClientName,
                       CompanyName = cloudConfig.CompanyName,
                       InstallationName = cloudConfig.InstallationName,
                       SyncServer = cloudConfig.ScanningServerName,
                       SyncServerStatus = syncServerIsConnected,
                       Status = cloudConfig.GetSyncStatus(),
                       WebsiteUrl = LecSettings.GetCurrentConfigOrMain().WebSiteUrl,
               };
    }
}
