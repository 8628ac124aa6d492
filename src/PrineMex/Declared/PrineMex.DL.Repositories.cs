// Declared for the callers in 128_PrineMex (repositories DiContainer registers by scanning for IRepository); bodies not yet written throw NotImplementedException.
namespace PrineMex.DL.Repositories;

public partial class ChromeOsScanningTargetRepository : PrineMex.Domain.Scanning.IChromeOsScanningTargetRepository, Miletra.EF.Toolkit.IRepository
{
    /// <summary>Saves the target's scan result (LastScanned, ScanNow, ErrorText) to its tsysChromeOsScanningTargets row.</summary>
    void PrineMex.Domain.Scanning.IChromeOsScanningTargetRepository.UpdateAndSave(PrineMex.Domain.Helper.ChromeOsScanningTarget @scanTarget, Miletra.EF.Toolkit.IDbContext @context)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        db.ExecuteNonQuery(Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((Microsoft.EntityFrameworkCore.DbContext)context).Database),
            "UPDATE tsysChromeOsScanningTargets SET LastScanned = @LastScanned, ScanNow = @ScanNow, ErrorText = @ErrorText WHERE ScanningTargetId = @Id",
            db.NewDBParameter("@LastScanned", scanTarget.LastScanned), db.NewDBParameter("@ScanNow", scanTarget.ScanNow), db.NewDBParameter("@ErrorText", scanTarget.ErrorText), db.NewDBParameter("@Id", scanTarget.Id));
    }
}

public partial class AssetChangeLogRepository : PrineMex.IDL.AssetChangeLog.IAssetChangeLogRepository, Miletra.EF.Toolkit.IRepository
{
    // tblAssetChangeLog: the asset change logs; the cleanup removes those older than its AssetChangeLogCleanupDays
    bool PrineMex.IDL.AssetChangeLog.IAssetChangeLogRepository.HasOldChangeLogs(Miletra.EF.Toolkit.IDbContext @context, System.DateTime @sinceDate)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        return db.ExecuteScalar(Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((Microsoft.EntityFrameworkCore.DbContext)context).Database),
            "SELECT TOP 1 Id FROM tblAssetChangeLog WHERE Date < @SinceDate", db.NewDBParameter("@SinceDate", sinceDate)) != null;
    }
    void PrineMex.IDL.AssetChangeLog.IAssetChangeLogRepository.RemoveAllLogsOlderThan(Miletra.EF.Toolkit.IDbContext @context, System.DateTime @sinceDate, PrineMex.Logging.LogSection @cLEANUP)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        int removed = db.ExecuteNonQuery(Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((Microsoft.EntityFrameworkCore.DbContext)context).Database),
            "DELETE FROM tblAssetChangeLog WHERE Date < @SinceDate", db.NewDBParameter("@SinceDate", sinceDate));
        PrineMex.Logging.Logger.LogSection(cLEANUP, PrineMex.Logging.LogLevel.DEBUG, $"Removed {removed} asset change logs older than {sinceDate}");
    }
}

public partial class AssetStateRepository : PrineMex.IDL.AzureAd.IAssetStateRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class PerformanceCounterTargetRepository : PrineMex.IDL.AzureAd.IPerformanceCounterTargetRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class SystemInitialNetworkInterfaceRepository : PrineMex.IDL.AzureAd.ISystemInitialNetworkInterfaceRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class CleanupConfigurationRepository : PrineMex.IDL.Configuration.ICleanupConfigurationRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class LdapConfigurationRepository : PrineMex.IDL.Configuration.ILdapConfigurationRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class LinuxSystemRepository : PrineMex.IDL.Linux.ILinuxSystemRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class MacOsInfoRepository : PrineMex.IDL.Mac.IMacOsInfoRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class PerformanceCountersScanRepository : PrineMex.IDL.PerformanceCounters.IPerformanceCountersScanRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class PerformanceCounterTargetScanRepository : PrineMex.IDL.PerformanceCounters.IPerformanceCounterTargetScanRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class AwsScanningRegionRepository : PrineMex.IDL.Scanning.IAwsScanningRegionRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class AzureAdScanningTargetRepository : PrineMex.IDL.Scanning.IAzureAdScanningTargetRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class AzureScanningTargetRepository : PrineMex.IDL.Scanning.IAzureScanningTargetRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class IntuneScanningTargetRepository : PrineMex.IDL.Scanning.IIntuneScanningTargetRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class IntuneV2ScanningTargetRepository : PrineMex.IDL.Scanning.IIntuneV2ScanningTargetRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class Office365ScanningTargetRepository : PrineMex.IDL.Scanning.IOffice365ScanningTargetRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class Office365V2ScanningTargetRepository : PrineMex.IDL.Scanning.IOffice365V2ScanningTargetRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class SccmScanningTargetRepository : PrineMex.IDL.Scanning.ISccmScanningTargetRepository, Miletra.EF.Toolkit.IRepository
{
}

public partial class VMwareWorkspaceOneUemScanningTargetRepository : PrineMex.IDL.ScanningTargets.IVMwareWorkspaceOneUemScanningTargetRepository, Miletra.EF.Toolkit.IRepository
{
    /// <summary>Saves the target's scan result (LastScanned, ScanNow, ErrorText) to its tsysAirWatchScanningTargets row.</summary>
    void PrineMex.IDL.ScanningTargets.IVMwareWorkspaceOneUemScanningTargetRepository.UpdateAndSave(PrineMex.Domain.ScanningTargets.VMwareWorkspaceOneUemScanningTarget @handleTarget, Miletra.EF.Toolkit.IDbContext @context)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        db.ExecuteNonQuery(Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((Microsoft.EntityFrameworkCore.DbContext)context).Database),
            "UPDATE tsysAirWatchScanningTargets SET LastScanned = @LastScanned, ScanNow = @ScanNow, ErrorText = @ErrorText WHERE ScanningTargetId = @Id",
            db.NewDBParameter("@LastScanned", handleTarget.LastScanned), db.NewDBParameter("@ScanNow", handleTarget.ScanNow), db.NewDBParameter("@ErrorText", handleTarget.ErrorText), db.NewDBParameter("@Id", handleTarget.Id));
    }
}


public partial class SystemConfigRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.ISystemConfigRepository
{
    /// <summary>The configuration row (tsysconfig), read on the context's connection.</summary>
    public PrineMex.LECServiceAgent.BL.Jobs.SystemConfig GetConfig(Miletra.EF.Toolkit.IDbContext dbContext)
    {
        var conn = Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((Microsoft.EntityFrameworkCore.DbContext)dbContext).Database);
        var row = global::PrineMex.DL.Infrastructure.DB.Instance.ExecuteDataset(conn, "SELECT AssetState, InstallStatus, WebsiteAccess, NegotiatedTerms FROM tsysconfig").Rows[0];
        return new PrineMex.LECServiceAgent.BL.Jobs.SystemConfig
        {
            AssetState = row["AssetState"] as string,
            InstallStatus = (global::PrineMex.Domain.vCenter.InstallStatus)System.Convert.ToInt32(row["InstallStatus"]),
            WebsiteAccess = row["WebsiteAccess"] as string,
            NegotiatedTerms = row["NegotiatedTerms"] is System.DBNull ? null : (global::PrineMex.Recognition.NegotiatedTerms)System.Convert.ToInt32(row["NegotiatedTerms"]),
        };
    }
    public void SetBlockInOnPrem(int value, PrineMex.DL.DatabaseContext dbContext) => throw new NotImplementedException();
    public void SetInstallStatus(object arg0, Miletra.EF.Toolkit.IDbContext dbContext)
    {
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "UPDATE tsysconfig SET InstallStatus = @InstallStatus", db.NewDBParameter("@InstallStatus", System.Convert.ToInt32(arg0)));
    }
    /// <summary>Writes back the columns GetConfig reads.</summary>
    public void UpdateAndSave(object config, Miletra.EF.Toolkit.IDbContext dbContext)
    {
        var row = (PrineMex.LECServiceAgent.BL.Jobs.SystemConfig)config;
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "UPDATE tsysconfig SET AssetState = @AssetState, InstallStatus = @InstallStatus, WebsiteAccess = @WebsiteAccess, NegotiatedTerms = @NegotiatedTerms",
            db.NewDBParameter("@AssetState", (object)row.AssetState ?? System.DBNull.Value), db.NewDBParameter("@InstallStatus", (int)row.InstallStatus),
            db.NewDBParameter("@WebsiteAccess", (object)row.WebsiteAccess ?? System.DBNull.Value),
            db.NewDBParameter("@NegotiatedTerms", row.NegotiatedTerms.HasValue ? (int)row.NegotiatedTerms.Value : System.DBNull.Value));
    }
}

public partial class FeatureRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Features.IFeatureRepository
{
}


public partial class AssetMacAddressRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IBL.Echo.IAssetMacAddressRepository
{
}

public partial class CloudSiteInstallationRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Base.ICloudSiteInstallationRepository
{
    // an OT installation linked to this one: a discovery (OT) hub whose link is approved (tsysHubLinks.ApprovalStatus 0, as the hub link page shows it)
    public bool GetHasOtInstall(Miletra.EF.Toolkit.IDbContext arg0)
    {
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(arg0);
        return System.Convert.ToInt32(db.ExecuteScalar(conn, "SELECT COUNT(*) FROM tsysHubLinks WHERE ApprovalStatus = 0")) > 0;
    }
}

public partial class EmailAccountRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Base.IEmailAccountRepository
{
}

public partial class GatedMigrationRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Base.IGatedMigrationRepository
{
}

public partial class LoginPopupRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Base.ILoginPopupRepository
{
}

public partial class MailConfigRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Base.IMailConfigRepository
{
}

public partial class NewFeatureRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Base.INewFeatureRepository
{
}

public partial class ScannedItemIntervalRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Base.IScannedItemIntervalRepository
{
}

public partial class WebsiteAdGroupRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Base.IWebsiteAdGroupRepository
{
}

public partial class WindowsOsRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Base.IWindowsOsRepository
{
    // a new tsysOS row (an OS code the list did not have yet), saved at once; a code the list has is left as it is (the caller's
    // cache of written codes starts empty with each start, and two scans may add one code at once)
    public void AddAndSave(PrineMex.Utilities.Time.WindowsOs windowsOs, Miletra.EF.Toolkit.IDbContext dbContext)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        db.ExecuteNonQuery(Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((Microsoft.EntityFrameworkCore.DbContext)dbContext).Database),
            "INSERT INTO tsysOS (OScode, OSname, Image) SELECT @OScode, @OSname, @Image FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tsysOS WHERE OScode = @OScode)",
            db.NewDBParameter("@OScode", windowsOs.OsCode), db.NewDBParameter("@OSname", windowsOs.OsName ?? ""), db.NewDBParameter("@Image", windowsOs.Image ?? ""));
    }
}

public partial class ChromeOsRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.ChromeOs.IChromeOsRepository
{
}

public partial class AssetCustomRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.IAssetCustomRepository
{
}

public partial class IndirectScanRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.IIndirectScanRepository
{
}

public partial class LastScanRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.ILastScanRepository
{
}

public partial class CloudConfigurationRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Lec.ICloudConfigurationRepository
{
    /// <summary>The link row of tsysCloudConfiguration (the web console writes it when the installation is linked); null when there is none.</summary>
    public global::PrineMex.Utilities.Strings.CloudConfiguration GetCloudConfiguration(Miletra.EF.Toolkit.IDbContext dbContext, object thisServer)
    {
        var conn = Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((Microsoft.EntityFrameworkCore.DbContext)dbContext).Database);
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(conn);
        var rows = PrineMex.DL.Infrastructure.DB.Instance.ExecuteDataset(conn, "SELECT CloudConfigurationId, Status, CompanyName FROM tsysCloudConfiguration ORDER BY CloudConfigurationId").Rows;
        return rows.Count == 0 ? null : new global::PrineMex.Utilities.Strings.CloudConfiguration
        {
            CloudConfigurationId = System.Convert.ToInt32(rows[0]["CloudConfigurationId"]), Status = (global::PrineMex.Domain.Lec.Enums.CloudConfigurationStatus)System.Convert.ToInt32(rows[0]["Status"]),
            CompanyName = rows[0]["CompanyName"] as string
        };
    }
    public dynamic GetPartialCloudConfiguration(string connectionString, object thisServer) => throw new NotImplementedException();
    public void UpdateDigitalLicenseInDatabase(string digitalLicense, PrineMex.DL.DatabaseContext context) => throw new NotImplementedException();
    /// <summary>Sets the given columns (names of CloudConfiguration properties) of the stored link's tsysCloudConfiguration row.</summary>
    public void UpdateMultipleConfigProperties(object storedConfiguration, System.Collections.Generic.Dictionary<string, object> changedProperties, Miletra.EF.Toolkit.IDbContext arg2)
    {
        var stored = (global::PrineMex.Utilities.Strings.CloudConfiguration)storedConfiguration;
        var columns = changedProperties.Keys.Where(name => typeof(global::PrineMex.Utilities.Strings.CloudConfiguration).GetProperty(name) != null).ToList();
        if (columns.Count == 0) return;
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        var conn = Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((Microsoft.EntityFrameworkCore.DbContext)arg2).Database);
        db.OpenConn(conn);
        db.ExecuteNonQuery(conn, "UPDATE tsysCloudConfiguration SET " + string.Join(", ", columns.Select((c, i) => $"{c} = @P{i}")) + " WHERE CloudConfigurationId = @Id",
            columns.Select((c, i) => db.NewDBParameter("@P" + i, changedProperties[c] ?? System.DBNull.Value)).Append(db.NewDBParameter("@Id", stored.CloudConfigurationId)).ToArray());
        foreach (var c in columns) typeof(global::PrineMex.Utilities.Strings.CloudConfiguration).GetProperty(c)!.SetValue(stored, changedProperties[c]);
    }
}

public partial class ScanningQueueStatusRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Lec.IScanningQueueStatusRepository
{
}

public partial class SystemScanQueueRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Lec.ISystemScanQueueRepository
{
}

public partial class CatalogOsRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Mac.ICatalogOsRepository
{
}

public partial class AssetRadarDeviceRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Recognition.IAssetRadarDeviceRepository
{
}

public partial class WarrantyApiKeyRepository : Miletra.EF.Toolkit.IRepository, global::PrineMex.IDL.Warranty.IWarrantyApiKeyRepository
{
    // the vendor's row of tsysWarrantyApiKey: a run took place (a manual trigger is served), whether it ended in error
    public void UpdateLastScan(string vendorType, System.DateTime databaseDateTime, bool arg2, Miletra.EF.Toolkit.IDbContext dbContext2) =>
        Execute(dbContext2, "UPDATE tsysWarrantyApiKey SET LastScan = @value, Error = @error, Triggered = 0 WHERE Type = @type", vendorType, databaseDateTime, arg2);
    public void UpdateRequests(string vendorType, int arg1, Miletra.EF.Toolkit.IDbContext context) =>
        Execute(context, "UPDATE tsysWarrantyApiKey SET Requests = @value WHERE Type = @type", vendorType, arg1);
    public void UpdateStatus(string vendorType, string arg1, Miletra.EF.Toolkit.IDbContext context) =>
        Execute(context, "UPDATE tsysWarrantyApiKey SET Status = @value WHERE Type = @type", vendorType, arg1);

    private static void Execute(Miletra.EF.Toolkit.IDbContext context, string sql, string vendorType, object value, bool error = false)
    {
        var conn = Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((Microsoft.EntityFrameworkCore.DbContext)context).Database);
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        db.OpenConn(conn);
        db.ExecuteNonQuery(conn, sql, db.NewDBParameter("@type", vendorType), db.NewDBParameter("@value", value), db.NewDBParameter("@error", error));
    }
}

public partial class EchoGroupRepository
{
    public dynamic FindById(object echoGroupID, Miletra.EF.Toolkit.IDbContext dbContext) => throw new NotImplementedException();
}
