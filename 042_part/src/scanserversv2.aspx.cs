/*
 * Prepares one page of scan servers for display after the ChangeOptions permission check. On the
 * first page the server that syncs with the cloud takes the top slot. It also loads the total
 * server count, the cloud configuration, the minimum platform version and the database time.
 */
using System;
using System.Collections.Generic;
using LS;
using LS.Models;
using LS.Controllers;
using LS.Enums;
using LS.DAL;
using LS.CF;
using LS.Authentication;
using LS.Models.Cloud;

public partial class configuration_LinkWithCloudSite_Scanservers : LS.NoViewStatePage
{
    public CloudConfiguration CloudConfig;
    public List<ScanServer> ScanServers = new List<ScanServer>();
    public readonly int Top = 10; //amount of items displayed
    public int Page;
    public int Amount;
    public string MinVersion = "";
    public DateTime DbDateTime;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.ChangeOptions);

        // A missing or empty page parameter means page 0, and a non-numeric value makes int.Parse
        // throw.
        Page = string.IsNullOrEmpty(Request["page"]) ? 0 : int.Parse(Request["page"]);

        var cloudDiscSync = new ScanServerController(new ScanServerRepository());

        // Page 0 asks for Top - 1 rows, 9 with Top at 10, leaving room for the syncing server
        // inserted below.
        ScanServers = cloudDiscSync.GetScanServers(Page == 0 ? Top - 1 : Top, Page, includeExtraData: true);
        if (Page == 0)
        {
            var cloudSyncingScanServer = cloudDiscSync.GetCloudSyncingScanServer();
            ScanServers.Insert(0, cloudSyncingScanServer);
        }
        Amount = cloudDiscSync.GetScanServerCount();
        var cloudConfigController = new CloudConfigurationController(new CloudConfigurationRepository());
        CloudConfig = cloudConfigController.GetConfiguration(forceReload: false);
        // If fetching the version throws, the error is logged to file and MinVersion stays empty;
        // a null result shows Unknown.
        try
        {
            var minVersionCloudSync = new AuthenticationManager();
            MiletraVersion lv = minVersionCloudSync.GetPlatformMiletraVersion(manualCheck: false);
            MinVersion = lv != null ? lv.Version : "Unknown";
        }
        catch (Exception ex) { ErrorLogging.LogToFile(ex); }

        DbDateTime = DB.GetDBDate();
    }
}
