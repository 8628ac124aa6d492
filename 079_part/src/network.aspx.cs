/*
 * Builds the data for an asset's network performance page in Page_Load. Once the permission check
 * is done, the assetId request value is parsed and shared by every lookup. PerformanceController
 * returns chart data for three network metrics in one call, keyed by metric type, along with the
 * menu items. The license comes from the cache, and AssetController reports the asset type. The
 * results are kept in public fields, and no other state is held.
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

public partial class Asset_Performance_Network : NoViewStatePage
{
    public Dictionary<PerformanceMetricType, PerformanceChart> MetricData;
    public int AssetId;
    public License License;
    public List<AssetMenuItem> MenuItems;
    public int AssetType;

    /// <summary>
    /// Three network metrics are requested together: NetworkTotal, NetworkRead and NetworkWrite.
    /// </summary>
    public List<PerformanceMetricType> MetricsToRender = new List<PerformanceMetricType> { PerformanceMetricType.NetworkTotal, PerformanceMetricType.NetworkRead, PerformanceMetricType.NetworkWrite };

    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check comes before any controller is built or any request value is
        // parsed.
        LS.User.Current().CheckRoleRedirect(Permission.CanSeeAssetPerformanceData);

        var performanceController = new PerformanceController(new PerformanceCounterRepository());
        // This controller is constructed with its whole dependency chain on every request, though
        // only GetAssetType is used.
        var assetController = new AssetController(new AssetRepository(), new VmwareRepository(), new LsAgentRepository(), new AssetMacAddressRepository(), new OidRepository(), new AzureController(new AzureRepository()), new IntuneController(new IntuneRepository()), new AwsController(new AwsRepository()), new AssetRelationController(new AssetRelationRepository()), new ChromeOsController(new ChromeOsRepository()), new WindowsClusterNodeController(new WindowsClusterNodeRepository()), new WindowsClusterLogController(new WindowsClusterLogRepository()), new WindowsClusterController(new WindowsClusterRepository()), new HyperVGuestController(new HyperVGuestRepository(), new WindowsClusterLogRepository(), new HyperVLogRepository()), new HyperVLogController(new HyperVLogRepository()), new VMwareWorkspaceOneUemController(new VMwareWorkspaceOneUemRepository()), new SccmController(new SccmRepository()), new AzureAdController(new AzureAdRepository()), new CertificateController(new CertificateRepository()),new OtController(new OtRepository()),new MacOsRepository(), new LinuxSystemRepository());
        // If assetId is absent or not a whole number, int.Parse throws and none of the fields
        // below is filled.
        AssetId = int.Parse(Request["assetId"]);
        // All three metrics are fetched in one call with the same 720 argument as the other
        // multi-metric pages.
        MetricData = performanceController.GetPerformanceMetricChartsData(AssetId, MetricsToRender, 720);
        // A cache miss or a non-License value leaves License null rather than raising an
        // exception.
        License = CacheController.GetFromCache(CacheItem.GetLicense) as License;
        MenuItems = performanceController.GetMenuItems(AssetId);

        AssetType = assetController.GetAssetType(AssetId);
    }
}
