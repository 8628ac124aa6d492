/*
 * Builds one page of scan servers after a SuperAdmin check. The page number comes from the query
 * string, and the first page reserves its top slot for the cloud-syncing server. The total count,
 * cloud configuration, a platform version string and the database time are loaded alongside.
 */
using System;
using System.Collections.Generic;
using Miletra.Logic;
using Miletra.Models;

public partial class configuration_LinkWithCloudSite_Scanservers : LS.NoViewStatePage
{
    public List<LS.Models.ScanServer> ScanServers = new List<LS.Models.ScanServer>();

    public LS.Models.Cloud.CloudConfiguration CloudConfig;

    public int Page;
    public int Amount;
    public DateTime DbDateTime;
    public string MinVersion = "";
    public readonly int Top = 10;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.SuperAdmin);

        // A missing or empty page parameter means page 0; a non-numeric value makes int.Parse
        // throw.
        Page = string.IsNullOrEmpty(Request["page"]) ? 0 : int.Parse(Request["page"]);

        var scanServerController = new LS.Controllers.ScanServerController(new LS.DAL.ScanServerRepository());

        // Page 0 asks for Top - 1 rows (9) so that, once the cloud-syncing server is inserted at
        // index 0, it still shows 10 entries; later pages ask for 10.
        ScanServers = scanServerController.GetScanServers(Page == 0 ? Top - 1 : Top, Page, true);

        if (Page == 0)
        {
            var cloudSyncingScanServer = scanServerController.GetCloudSyncingScanServer();
            ScanServers.Insert(0, cloudSyncingScanServer);
        }

        Amount = scanServerController.GetScanServerCount();

        var cloudConfigurationController = new LS.Controllers.CloudConfigurationController(new LS.DAL.CloudConfigurationRepository());
        CloudConfig = cloudConfigurationController.GetConfiguration("", false);

        try

        {
            var miletraVersion = new LS.Authentication.AuthenticationManager().GetPlatformMiletraVersion();
            MinVersion = miletraVersion != null ? miletraVersion.Version : "Unknown";
        }
        catch (Exception ex)
        {
            // A failure here is logged and leaves MinVersion at its empty default, so the rest of
            // the page still loads.
            LS.ErrorLogging.LogToFile(ex, "");
        }

        DbDateTime = LS.DB.GetDBDate();
    }
}
