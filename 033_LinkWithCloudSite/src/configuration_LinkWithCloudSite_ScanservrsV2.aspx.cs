/*
 * Lists scan servers ten per page, with the cloud-syncing server pinned at the front of the first
 * page. Page_Load reads the page number from the request, fetches that page with offline syncing
 * servers hidden, and adds the total count, the cloud configuration, the platform version and the
 * database time for the markup.
 */
using LS;
using LS.Authentication;
using LS.CF;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.Cloud;
using System;
using System.Collections.Generic;
using System.Web.UI;

public partial class configuration_LinkWithCloudSite_Scanservers : LS.NoViewStatePage
{
    public CloudConfiguration CloudConfig;

    public List<ScanServer> ScanServers = new List<ScanServer>();
    public int Page;
    public int Amount;
    public DateTime DbDateTime;
    public string MinVersion = "";
    public readonly int Top = 10;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.ManageSiteSettings);

        // An absent or empty page parameter means the first page, numbered 0.
        Page = string.IsNullOrEmpty(Request["page"]) ? 0 : int.Parse(Request["page"]);
        var scanServerController = new ScanServerController(new ScanServerRepository());

        // Page 0 asks for Top - 1, which is 9, so inserting the syncing server brings it back to
        // 10 entries; later pages ask for the full 10.
        ScanServers = scanServerController.GetScanServers(Page == 0 ? Top - 1 : Top, Page, hideOfflineSyncingServer: true);

        if (Page == 0)
        {
            var syncingScanServer = scanServerController.GetCloudSyncingScanServer();
            ScanServers.Insert(0, syncingScanServer);
        }

        // The total count lets the markup work out how many pages exist.
        Amount = scanServerController.GetScanServerCount();

        CloudConfig = new CloudConfigurationController(new CloudConfigurationRepository()).GetConfiguration("", false);

        // A failing version lookup is logged and MinVersion stays empty, while a null result shows
        // "Unknown".
        try
        {
            var platformMiletraVersion = new AuthenticationManager().GetPlatformMiletraVersion();
            MinVersion = platformMiletraVersion != null ? platformMiletraVersion.Version : "Unknown";
        }
        catch (Exception ex)
        {
            ErrorLogging.LogToFile(ex, "");
        }

        DbDateTime = DB.GetDBDate();
    }
}
