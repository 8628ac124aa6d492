// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Aix;

public partial class AixManager : PrineMex.IBL.Aix.IAixManager
{
    public void SaveAixData(object e, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
}

public partial class AntivirusManager : PrineMex.IBL.Aix.IAntivirusManager
{
}

public partial class AsServerManager : PrineMex.IBL.Echo.IAsServerManager
{
    public PrineMex.DL.Infrastructure.AsServer GetAsServerByName(string thisServer, PrineMex.DL.DatabaseContext dbContext) => throw new NotImplementedException();
    /// <summary>The scanning servers registered in tsysASServers.</summary>
    public System.Collections.Generic.List<PrineMex.DL.Infrastructure.AsServer> GetAsServers(PrineMex.DL.DatabaseContext context) =>
        PrineMex.Utilities.Utils.DataTableToList<PrineMex.DL.Infrastructure.AsServer>(PrineMex.DL.Infrastructure.DB.Instance.ExecuteDataset(
            Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(context.Database), "SELECT * FROM tsysASServers"));
    /// <summary>Writes the server's settings read by GetAsServerByName back to its tsysASServers row.</summary>
    public void UpdateAsServer(PrineMex.DL.Infrastructure.AsServer thisServer, PrineMex.DL.DatabaseContext dbContext)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        db.ExecuteNonQuery(Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(dbContext.Database),
            "UPDATE tsysASServers SET NumberOfDevicesToSetInterfaceAsUplink = @Number WHERE ServerName = @ServerName",
            db.NewDBParameter("@Number", thisServer.NumberOfDevicesToSetInterfaceAsUplink), db.NewDBParameter("@ServerName", thisServer.ServerName));
    }
}

public partial class AssetCustomManager : PrineMex.IBL.IAssetCustomManager
{
    // the asset's tblAssetCustom row as it is stored (untracked), or null
    public PrineMex.Domain.AssetCustom GetAssetCustomByAssetIdAsNoTracking(object assetIdNumeric, PrineMex.DL.DatabaseContext databaseContext) => AssetManager.Row<PrineMex.Domain.AssetCustom>("tblAssetCustom", assetIdNumeric, databaseContext);
}

public partial class AssetErrorManager : PrineMex.IBL.DriverScanning.IAssetErrorManager
{
}

public partial class AssetGroupManager : PrineMex.IBL.Aix.IAssetGroupManager
{
}

public partial class AssetJournalManager : PrineMex.IBL.Aix.IAssetJournalManager
{
}

public partial class AssetManager : PrineMex.IBL.IAssetManager
{
    // the asset's tblAssets row as it is stored (untracked), or null
    public PrineMex.Domain.Asset GetAssetAsNoTracking(object assetIdNumeric, PrineMex.DL.DatabaseContext databaseContext) => Row<PrineMex.Domain.Asset>("tblAssets", assetIdNumeric, databaseContext);
    internal static T Row<T>(string table, object assetId, PrineMex.DL.DatabaseContext context) where T : new()
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        using var rows = db.ExecuteDataset(Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(context.Database),
            "SELECT * FROM " + table + " WHERE AssetID = @AssetID", db.NewDBParameter("@AssetID", assetId));
        return PrineMex.Utilities.Utils.DataTableToList<T>(rows).FirstOrDefault();
    }
    /// <summary>The assets asset radar found (LastAssetRadarScan set) that this scanning server holds and that were last seen
    /// (by any scan, else by the radar) before the date; only the given types, all types when none are given.</summary>
    public System.Collections.Generic.List<PrineMex.Domain.Asset> GetAssetRadarAssetsNotLastSeen(System.DateTime lastseenDateFilter, System.Collections.Generic.List<PrineMex.Utilities.BaseClasses.AssetTypes> assetTypes, string thisServer, Miletra.EF.Toolkit.IDbContext context)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        var parameters = assetTypes.Select((type, i) => db.NewDBParameter("@Type" + i, (int)type)).ToList();
        parameters.Add(db.NewDBParameter("@Date", lastseenDateFilter));
        parameters.Add(db.NewDBParameter("@Server", thisServer));
        var rows = db.ExecuteDataset(Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((Microsoft.EntityFrameworkCore.DbContext)context).Database),
            "SELECT AssetID FROM tblAssets WHERE LastAssetRadarScan IS NOT NULL AND COALESCE(Lastseen, LastAssetRadarScan) < @Date AND Scanserver = @Server"
            + (assetTypes.Count == 0 ? "" : " AND Assettype IN (" + string.Join(",", assetTypes.Select((_, i) => "@Type" + i)) + ")"), parameters.ToArray()).Rows;
        return rows.Cast<System.Data.DataRow>().Select(row => new PrineMex.Domain.Asset { Id = System.Convert.ToInt32(row["AssetID"]) }).ToList();
    }
    // when each section (tsysLastscan.CFGcode) of the asset was last scanned
    public System.Collections.Generic.Dictionary<int, dynamic> GetLastScannedTimes(object assetIdNumeric, PrineMex.DL.DatabaseContext dbCxt)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        using var rows = db.ExecuteDataset(Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(dbCxt.Database),
            "SELECT CFGcode, Lasttime FROM tsysLastscan WHERE AssetID = @AssetID AND Lasttime IS NOT NULL", db.NewDBParameter("@AssetID", assetIdNumeric));
        return rows.Rows.Cast<System.Data.DataRow>().ToDictionary(row => System.Convert.ToInt32(row["CFGcode"]), row => (dynamic)new PrineMex.Domain.SectionLastScan { LastScan = System.Convert.ToDateTime(row["Lasttime"]) });
    }
}

public partial class AssetServiceManager : PrineMex.IBL.Aix.IAssetServiceManager
{
}

public partial class AssetServiceUniManager : PrineMex.IBL.Aix.IAssetServiceUniManager
{
}

public partial class AssetStateManager : PrineMex.IBL.Aix.IAssetStateManager
{
}

public partial class AssetTypeExcludeManager : PrineMex.IBL.Aix.IAssetTypeExcludeManager
{
}

public partial class AssetTypeManager : PrineMex.IBL.Aix.IAssetTypeManager
{
}

public partial class AzureScanningManager : PrineMex.IBL.Azure.IAzureScanningManager
{
}

public partial class CloudApiManager : PrineMex.ICloudApiManager
{
    public void CheckIfNewCredentialsAreAvailableAndSaveOrUpdate(PrineMex.Utilities.Strings.CloudConfiguration cloudConfiguration) => throw new NotImplementedException();
    /// <summary>The installation's stored link with a cloud site; null when it is not linked.</summary>
    public PrineMex.Utilities.Strings.CloudConfiguration GetCloudConfiguration(string thisServer)
    {
        using var dbContext = PrineMex.DiContainer.GetInstance<Miletra.EF.Toolkit.IDbContextFactory>().Create();
        return PrineMex.DiContainer.GetInstance<PrineMex.IDL.Lec.ICloudConfigurationRepository>().GetCloudConfiguration(dbContext, thisServer);
    }
    public PrineMex.LECServiceAgent.Interfaces.ApiModels.MigrateToNetworkDiscovery.CleanUpRulesConfig SiteConfig(PrineMex.Utilities.Strings.CloudConfiguration cloudConfiguration, System.Threading.CancellationToken cancellationToken) => throw new NotImplementedException();
}

public partial class CloudJobStatusManager : PrineMex.Utilities.Jobs.ICloudJobStatusManager
{
}

public partial class CloudSiteInstallationsManager : PrineMex.IBL.Aix.ICloudSiteInstallationsManager
{
}

public partial class CloudSyncStatusManager : PrineMex.Config.ICloudSyncStatusManager
{
    public void AlignInstallationDetails(PrineMex.Utilities.Strings.CloudConfiguration cloudConfiguration, object arg1) => throw new NotImplementedException();
    public void AlignInstallationDetails(object cloudConfiguration) => throw new NotImplementedException();
    public void AlignJournalSyncSettings(PrineMex.Utilities.Strings.CloudConfiguration cloudConfiguration, object arg1) => throw new NotImplementedException();
    public bool IsCloudLinkActive(object cloudConfiguration, System.Data.IDbConnection connection) => throw new NotImplementedException();
    public void SyncFqdnToCloudIfChangedForSyncServer(PrineMex.Utilities.Strings.CloudConfiguration cloudConfiguration) => throw new NotImplementedException();
}

public partial class CloudUnlinkingManager : PrineMex.UpgradeActions.ICloudUnlinkingManager
{
    public bool Unlink(object thisServer) => throw new NotImplementedException();
}

public partial class CreateLicenseTokenManager : PrineMex.IBL.Aix.ICreateLicenseTokenManager
{
}

public partial class EsxiManager : PrineMex.IBL.Aix.IEsxiManager
{
}

public partial class ExchangeManager : PrineMex.IBL.PerformanceCounters.IExchangeManager
{
    public void ScanAsset(object assetInformation, object credentialManager, PrineMex.DL.Infrastructure.DB instance) => throw new NotImplementedException();
}

public partial class FeatureManager : PrineMex.IBL.Aix.IFeatureManager
{
}

public partial class FeatureUniManager : PrineMex.IBL.Aix.IFeatureUniManager
{
}

public partial class FileImportManager : PrineMex.IBL.Aix.IFileImportManager
{
}

public partial class FirstRunManager : PrineMex.IBL.Configuration.IFirstRunManager
{
    public System.Collections.Generic.List<System.Tuple<string, System.Exception>> Run() => throw new NotImplementedException();
}

public partial class GroupManager : PrineMex.IBL.Aix.IGroupManager
{
}

public partial class GroupUniManager : PrineMex.IBL.Aix.IGroupUniManager
{
}

public partial class InitialPushManager : PrineMex.IBL.Configuration.IInitialPushManager
{
}

public partial class LecAuthenticationManager : PrineMex.IBL.Aix.ILecAuthenticationManager
{
}

public partial class LecCommandManager : PrineMex.IBL.Aix.ILecCommandManager
{
}

public partial class LecConnectionManager : PrineMex.IBL.Configuration.ILecConnectionManager
{
    public void ImportLecConnectionDetails(string lecConnectionDetailsPath) => throw new NotImplementedException();
}

public partial class LicenseTokenManager : PrineMex.IBL.Aix.ILicenseTokenManager
{
}

public partial class LocalInstallationNotificationManager : PrineMex.IBL.ILocalInstallationNotificationManager
{
    // a notification of the installation (tsysInstallationNotifications, shown in the web console's menu); without a context on its own connection
    public void AddAndSave(PrineMex.Domain.vCenter.LocalInstallationNotification arg0, Miletra.EF.Toolkit.IDbContext arg1)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        using var own = arg1 == null ? db.NewDbConnection() : null;
        var conn = own ?? PrineMex.BL.MacAddress.AssetMacAddressManager.Open(arg1).Item2;
        db.ExecuteNonQuery(conn, "INSERT INTO tsysInstallationNotifications (Category, Criticality, Title, Description, Icon, KbUrl, CustomKbUrlTitle, IsDismissable, PermissionId) " +
            "VALUES (@Category, @Criticality, @Title, @Description, @Icon, @KbUrl, @CustomKbUrlTitle, @IsDismissable, @PermissionId)",
            db.NewDBParameter("@Category", System.Convert.ToInt32(arg0.Category)), db.NewDBParameter("@Criticality", System.Convert.ToInt32(arg0.Criticality)),
            db.NewDBParameter("@Title", arg0.Title), db.NewDBParameter("@Description", arg0.Description), db.NewDBParameter("@Icon", arg0.Icon),
            db.NewDBParameter("@KbUrl", arg0.KbUrl), db.NewDBParameter("@CustomKbUrlTitle", arg0.CustomKbUrlTitle), db.NewDBParameter("@IsDismissable", arg0.IsDismissable),
            db.NewDBParameter("@PermissionId", arg0.PermissionId));
    }
    // the warning that the relay's agent scans were not processed for want of memory (SynchronizeEchoAssetsJob), once: a notification
    // of the same title already shown is not added again
    public void AddAndSaveNonExistingHighMemoryUsageNotification(string msg, string desc, Miletra.EF.Toolkit.IDbContext dbContext)
    {
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(dbContext);
        if (System.Convert.ToInt32(db.ExecuteScalar(conn, "SELECT COUNT(*) FROM tsysInstallationNotifications WHERE Title = @Title", db.NewDBParameter("@Title", msg))) > 0) return;
        AddAndSave(new PrineMex.Domain.vCenter.LocalInstallationNotification
        {
            Category = PrineMex.Domain.Enums.LocalInstallationNotification.Category.Cloud, Criticality = PrineMex.Domain.Enums.LocalInstallationNotification.Criticality.Warning,
            Title = msg, Description = desc, IsDismissable = true, PermissionId = 5
        }, dbContext);
    }
    // the notification (by its title) goes
    public void DeleteLocalInstallationNotification(PrineMex.Domain.vCenter.LocalInstallationNotification arg0, Miletra.EF.Toolkit.IDbContext arg1)
    {
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(arg1);
        db.ExecuteNonQuery(conn, "DELETE FROM tsysInstallationNotifications WHERE Title = @Title", db.NewDBParameter("@Title", arg0.Title));
    }
    // the scanning servers' version-mismatch notifications (tsysInstallationNotifications, NotificationType 2) once every registered server
    // runs one version: the update they link to is done
    public void DeleteLocalInstallationNotifications(Miletra.EF.Toolkit.IDbContext context)
    {
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(context);
        db.ExecuteNonQuery(conn, "DELETE FROM tsysInstallationNotifications WHERE NotificationType = @VersionMismatch AND (SELECT COUNT(DISTINCT Version) FROM tsysASServers) <= 1",
            db.NewDBParameter("@VersionMismatch", 2));
    }
}

public partial class LsFallBackListManager : PrineMex.IBL.Credentials.ILsFallBackListManager
{
    public System.Collections.Generic.Dictionary<string, PrineMex.IBL.FallBackClass> LsFallBackProcessList { get; set; } = new();
}

public partial class MuiCacheManager : Miletra.Scanning.Helper.IMuiCacheManager
{
    // the shell's MUI cache ("@file,-id" -> text), read once; a system without a registry (Registry.CurrentUser
    // null) has none, as the agent's MuiCacheManagerEmpty
    private readonly System.Lazy<System.Collections.Generic.Dictionary<string, string>> cache = new(Load);
    public bool TryGetValue(string empty, out string cachedValue) => cache.Value.TryGetValue(empty, out cachedValue);
    private static System.Collections.Generic.Dictionary<string, string> Load()
    {
        var values = new System.Collections.Generic.Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
        using var key = Microsoft.Win32.Registry.CurrentUser?.OpenSubKey(@"Software\Classes\Local Settings\Software\Microsoft\Windows\Shell\MuiCache");
        foreach (var name in key?.GetValueNames() ?? System.Array.Empty<string>())
            if (key.GetValue(name) is string text) values[name] = text;
        return values;
    }
}

public partial class MultiregionManager : global::PrineMex.LECServiceAgent.Interfaces.IBL.IMultiregionManager
{
}

public partial class OperatingSystemManager : PrineMex.IBL.DriverScanning.IOperatingSystemManager
{
    public System.Collections.Generic.List<PrineMex.Domain.AssetOperatingSystem> GetOperatingSystemsForAsset(int assetIdNumeric, Miletra.EF.Toolkit.IDbContext context) => throw new NotImplementedException();
}

public partial class PerformanceCountersManager : PrineMex.IBL.PerformanceCounters.IPerformanceCountersManager
{
}

public partial class QuickFixEngineeringInstalledByManager : PrineMex.IBL.Aix.IQuickFixEngineeringInstalledByManager
{
}

public partial class QuickFixEngineeringManager : PrineMex.IBL.Aix.IQuickFixEngineeringManager
{
}

public partial class QuickFixEngineeringUniManager : PrineMex.IBL.Aix.IQuickFixEngineeringUniManager
{
}

public partial class RegularSyncManager : PrineMex.IBL.Aix.IRegularSyncManager
{
}

public partial class RelaySecretManager : PrineMex.IBL.Aix.IRelaySecretManager
{
}

public partial class RoleManager : PrineMex.IDL.Lec.IRoleManager
{
    public void AddBitlockerPermissions(Miletra.EF.Toolkit.IDbContext arg0) => throw new NotImplementedException();
}

public partial class ScanFileManager : PrineMex.Jobs.IScanFileManager
{
    public void ProcessScans(object value, object arg1) => throw new NotImplementedException();
}

public partial class ScanningQueueManager(PrineMex.Queue.IIpWaitQueue ipWaitQueue, PrineMex.Queue.IComputerWaitQueue computerWaitQueue, PrineMex.IBL.IThreadListManager threadListManager, PrineMex.IProcessTableManager processTableManager) : PrineMex.BL.LsPush.IScanningQueueManager
{
    // the scans in progress (process table: scan reference, target, IP address)
    public string GenerateScanningCache()
    {
        var html = new System.Text.StringBuilder("<html><body><h3>Scans in progress</h3><table>");
        lock (processTableManager.LockProcessTable)
            foreach (var scan in processTableManager.ProcessTable)
                html.Append($"<tr><td>{System.Net.WebUtility.HtmlEncode(scan.Key)}</td><td>{System.Net.WebUtility.HtmlEncode(scan.Value.Target)}</td><td>{scan.Value.IpAddress}</td></tr>");
        return html.Append("</table></body></html>").ToString();
    }

    // the IP wait queue, the computer wait queue and the IP and computer scan threads
    public string GenerateScanningQueuePage()
    {
        var html = new System.Text.StringBuilder("<html><body>");
        lock (ipWaitQueue.LockObject)
        {
            html.Append($"<h3>IP queue ({ipWaitQueue.Count})</h3>");
            foreach (var ip in ipWaitQueue) html.Append(System.Net.WebUtility.HtmlEncode(ip.IPToPing)).Append("<br>");
        }
        lock (computerWaitQueue.LockObject) html.Append($"<h3>Computer queue ({computerWaitQueue.Count})</h3>");
        AppendThreads(html, "IP scan threads", threadListManager.LockIpThreadList, threadListManager.IpThreadList);
        AppendThreads(html, "Computer scan threads", threadListManager.LockMyThreadList, threadListManager.MyThreadList);
        return html.Append("</body></html>").ToString();
    }

    private static void AppendThreads(System.Text.StringBuilder html, string title, object lockObject, System.Collections.Generic.List<PrineMex.Utilities.BaseClasses.ScanThread> threads)
    {
        lock (lockObject)
        {
            html.Append($"<h3>{title} ({threads.Count})</h3><table>");
            foreach (var thread in threads)
                html.Append($"<tr><td>{System.Net.WebUtility.HtmlEncode((string)thread.TheThread.Name)}</td><td>{thread.StartTime}</td><td>{thread.TheThread.ThreadState}</td></tr>");
            html.Append("</table>");
        }
    }
}

public partial class ScanningQueueStatusManager : PrineMex.IBL.Aix.IScanningQueueStatusManager
{
}

public partial class SccmScanningManager : PrineMex.IBL.Azure.ISccmScanningManager
{
}

public partial class ShareManager : PrineMex.IBL.Aix.IShareManager
{
}

public partial class ShareUniManager : PrineMex.IBL.Aix.IShareUniManager
{
}

public partial class SoftwareManager : PrineMex.IBL.Softwares.ISoftwareManager
{
    public PrineMex.Domain.MsStore.Software MapMsStoreScanResultToSoftware(PrineMex.Domain.MsStore.MsStoreScanResult result, int assetIdNumeric, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
}

public partial class SoftwareUniManager : PrineMex.IBL.Softwares.ISoftwareUniManager
{
}

public partial class SqlServerManager : PrineMex.IBL.WindowsCluster.ISqlServerManager
{
    // SQL Server instances of the asset, where the licence allows SQL Server scanning (arg1); the licensed scan itself is not written yet
    public void ScanSqlServersOfAsset(object assetIdNumeric, object arg1, object omsWMI, object options, PrineMex.DL.DatabaseContext databaseContext)
    {
        if (!(bool)arg1)
        {
            return;
        }
        throw new NotImplementedException();
    }
}

public partial class SystemPackageManager : PrineMex.IBL.Deployment.ISystemPackageManager
{
    /// <summary>A built-in deployment package (negative PackageID) from tsysPackages; null when the database has none with that id.</summary>
    public PrineMex.Domain.Deployment.Package GetSystemPackage(int packageId, PrineMex.DL.DatabaseContext context)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        var rows = db.ExecuteDataset(Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(context.Database),
            "SELECT ChangedBy FROM tsysPackages WHERE PackageID = @PackageID", db.NewDBParameter("@PackageID", packageId)).Rows;
        return rows.Count == 0 ? null : new PrineMex.Domain.Deployment.Package { Changedby = rows[0]["ChangedBy"] as string };
    }
}

public partial class SystemPackageScheduleManager : PrineMex.IBL.Aix.ISystemPackageScheduleManager
{
}

public partial class ThreadListManager : PrineMex.IBL.IThreadListManager
{
    public System.Collections.Generic.List<PrineMex.Utilities.BaseClasses.ScanThread> IpThreadList { get; set; } = new();
    public System.Collections.Generic.List<PrineMex.Utilities.BaseClasses.ScanThread> MyThreadList { get; set; } = new();
}

public partial class VCenterManager : PrineMex.IBL.Aix.IVCenterManager
{
}

public partial class VersionManager : PrineMex.IBL.Aix.IVersionManager
{
}

public partial class WebsiteClickManager : PrineMex.IBL.Aix.IWebsiteClickManager
{
}

public partial class WebTabManager : PrineMex.IDL.Lec.IWebTabManager
{
    public void AddNonItDevicesPageForAllUsers(Miletra.EF.Toolkit.IDbContext arg0) => throw new NotImplementedException();
}
