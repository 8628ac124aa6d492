/*
 * Loads everything the asset CPU performance page needs in one Page_Load pass. The permission
 * check runs first, so no repository is queried before it. The page then reads the assetId request
 * value and asks PerformanceController for chart data for its metric list. It also takes the
 * license from the cache, fetches the asset's menu items and asks AssetController for the asset
 * type. Each result is stored in a public field, and the class keeps no other state between
 * requests.
 */
using System;
using System.Collections.Generic;
using System.Web;

using LS;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.Controllers.Azure;
using LS.Controllers.ChromeOs;
using LS.Controllers.Intune;
using LS.Controllers.SNMP;
using LS.Controllers.VMwareWorkspaceOneUem;
using LS.Controllers.WindowsCluster;
using LS.DAL;
using LS.DAL.Aws;
using LS.DAL.Windows;
using LS.DAL.HyperV;
using LS.DAL.VMwareWorkspaceOneUem;
using LS.Enums;
using LS.LsExceptions;
using LS.Models;
using LS.Models.Assets;
using LS.Models.PerformanceCounters;
using LS.Controllers.Sccm;
using LS.Controllers.WindowsCluster;
using LS.Controllers.HyperV;
using LS.DAL.Sccm;
using LS.Models.Datagrid;
using LS.Controllers.VMwareWorkspaceOneUem;
using LS.Controllers.Sccm;
using LS.DAL.Telemetry;
using LS.IDAL.Telemetry;
using LS.Models.Platform;
using LS.Controllers.StorageDevice;
using LS.Controllers.Telemetry;

public partial class Asset_Performance_CPU : NoViewStatePage
{
    public Dictionary<PerformanceMetricType, PerformanceChart> MetricData;
    public int AssetId;
    public License License;
    public List<AssetMenuItem> MenuItems;
    public int AssetType;

    /// <summary>
    /// The metrics sent to the chart query, here only Cpu; in the shown code, this list and the
    /// class name are what set this page apart from the Memory, Disks and Network pages.
    /// </summary>
    public List<PerformanceMetricType> MetricsToRender = new List<PerformanceMetricType> { PerformanceMetricType.Cpu };

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.CanSeeAssetPerformanceData);

        var performanceController = new PerformanceController(new PerformanceCounterRepository());
        // A new AssetController and its whole chain of controllers and repositories are built on
        // every request, yet this page calls only GetAssetType on it.
        var assetController = new AssetController(new AssetRepository(), new VmwareRepository(), new LsAgentRepository(), new AssetMacAddressRepository(), new OidRepository(), new AzureController(new AzureRepository()), new IntuneController(new IntuneRepository()), new AwsController(new AwsRepository()), new AssetRelationController(new AssetRelationRepository()), new ChromeOsController(new ChromeOsRepository()), new WindowsClusterNodeController(new WindowsClusterNodeRepository()), new WindowsClusterLogController(new WindowsClusterLogRepository()), new WindowsClusterController(new WindowsClusterRepository()), new HyperVGuestController(new HyperVGuestRepository(), new WindowsClusterLogRepository(), new HyperVLogRepository()), new HyperVLogController(new HyperVLogRepository()), new VMwareWorkspaceOneUemController(new VMwareWorkspaceOneUemRepository()), new SccmController(new SccmRepository()), new AzureAdController(new AzureAdRepository()), new CertificateController(new CertificateRepository()),new OtController(new OtRepository()),new MacOsRepository(), new LinuxSystemRepository());
        // int.Parse throws if assetId is missing or is not a whole number, so every lookup below
        // depends on a valid numeric id.
        AssetId = int.Parse(Request["assetId"]);
        MetricData = performanceController.GetPerformanceMetricChartsData(AssetId, MetricsToRender, 720);
        // The as cast gives null rather than throwing when the cache returns nothing or an object
        // that is not a License.
        License = CacheController.GetFromCache(CacheItem.GetLicense) as License;
        MenuItems = performanceController.GetMenuItems(AssetId);
        
        AssetType = assetController.GetAssetType(AssetId);
    }
}
