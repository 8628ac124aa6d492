/*
 * Writes the current user's cache object as JSON. Load copies application-wide state (the
 * index-building flag, scan-server notifications and mail server errors) into the cache. It then
 * sets two asset-limit flags from the cached license and the licensed asset count, translates the
 * event reminder types and writes cache.GetJson(). PreInit hands page setup to
 * HelpdeskActions2.HdPagePreInit.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Web.Profile;
using ASP;
using LS;
using LS.Controllers;
using LS.Controllers.WindowsCluster;
using LS.DAL;
using LS.DAL.Windows;
using LS.IDAL.Windows;
using LS.WS;
using LS.WS.Exclude;

public partial class helpdesk_RefreshCache : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{

    new protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    new protected global_asax ApplicationInstance
    {
        get { return (global_asax)Context.ApplicationInstance; }
    }

    protected void Page_PreInit(System.Object sender, System.EventArgs e)
    {
        HelpdeskActions2.HdPagePreInit((System.Web.UI.Page)this);
    }

    protected void Page_Load(System.Object sender, System.EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();

        var cache = LS.User.Current().Cache;

        // A missing BuildingIndex entry reads as false.
        cache.BuildingIndex = (bool)(Application["BuildingIndex"] ?? false);
        // Notifications are sorted by Title and copied into a new bag, so a missing list gives an
        // empty bag and the cache does not hold the application's own list.
        cache.ScanServerNotifications = new ConcurrentBag<LS.Models.Notification>(((List<LS.Models.Notification>)Application["scanserverlist"] ?? new List<LS.Models.Notification>()).OrderBy(x => x.Title));
        // A missing error list becomes an empty one.
        cache.SetMailservers((List<string[]>)(Application["mailservererrors"] ?? new List<string[]>()));

        var license = (License)CacheController.GetFromCache(LS.Enums.CacheItem.License);
        var assetLicensedCount = _assetController.GetLicensedAssetCount();
        // Both flags use the same count; AboveAssetLimit is simply the negation of whether
        // scanning is allowed for it.
        cache.AboveAssetLimit = !license.IsAssetScanningAllowed(assetLicensedCount);
        cache.Above10PercentOfAssetLimitMargin = license.Above10PercentOfAssetLimitMargin(assetLicensedCount);

        // Translation runs before GetJson so the written JSON carries the translated reminder
        // types.
        foreach (var eventReminder in cache.EventReminders)
            eventReminder.TranslateReminderTypes();

        Response.Write(cache.GetJson());
    }

    /// <summary>
    /// One static controller, built once for the type and shared by every request to this page,
    /// with a new repository or controller for each data source; only GetLicensedAssetCount is
    /// called here.
    /// </summary>
    static readonly AssetController _assetController
        = new AssetController(new AssetRepository(),
            new VmwareRepository(),
            new LsAgentRepository(),
            new AssetMacAddressRepository(),
            new OidRepository(),
            new LS.Controllers.Azure.AzureController(new LS.DAL.AzureRepository()),
            new LS.Controllers.Intune.IntuneController(new LS.DAL.IntuneRepository()),
            new LS.Controllers.Aws.AwsController(new LS.DAL.Aws.AwsRepository()),
            new AssetRelationController(new LS.DAL.AssetRelationRepository()),
            new LS.Controllers.ChromeOs.ChromeOsController(new LS.DAL.ChromeOsRepository()),
            new WindowsClusterNodeController(new WindowsClusterNodeRepository()),
            new WindowsClusterLogController(new WindowsClusterLogRepository()),
            new WindowsClusterController(new WindowsClusterRepository()),
            new LS.Controllers.HyperV.HyperVGuestController(new LS.DAL.HyperV.HyperVGuestRepository(), new WindowsClusterLogRepository(), new LS.DAL.HyperV.HyperVLogRepository()),
            new LS.Controllers.HyperV.HyperVLogController(new LS.DAL.HyperV.HyperVLogRepository()),
            new LS.Controllers.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemController(new LS.DAL.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemRepository()),
            new LS.Controllers.Sccm.SccmController(new LS.DAL.SccmRepository()),
            new LS.Controllers.AzureAdController(new LS.DAL.AzureAdRepository()),
            new LS.Controllers.CertificateController(new LS.DAL.CertificateRepository()),
            new LS.Controllers.OtController(new LS.DAL.OtRepository()),
            new MacOsRepository(),
            new LinuxSystemRepository());
}
