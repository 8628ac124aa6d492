// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex;

public enum DbAction { Insert, Delete, Update, START, END }

// the optional web and discovery debug columns of tblAssetCustom (ExtraDebugInfoEx): each starts empty, as they are trimmed when saved
public partial class ExtraDebugInfo
{
    public string CustDNSSDOutput { get; set; } = string.Empty;
    public string CustHTTPBODY { get; set; } = string.Empty;
    public string CustHTTPHEADERS { get; set; } = string.Empty;
    public string CustHTTPRESPONSEURI { get; set; } = string.Empty;
    public string CustHTTPSBODY { get; set; } = string.Empty;
    public string CustHTTPSCertificateIssuers { get; set; } = string.Empty;
    public string CustHTTPSCertificateSubject { get; set; } = string.Empty;
    public string CustHTTPSHEADERS { get; set; } = string.Empty;
    public string CustHTTPSRESPONSEURI { get; set; } = string.Empty;
    public string CustHTTPSWWWAuthenticate { get; set; } = string.Empty;
    public string CustHTTPWWWAuthenticate { get; set; } = string.Empty;
    public string CustSIPResponse { get; set; } = string.Empty;
    public string CustSSDPDevices { get; set; } = string.Empty;
    public string CustSSDPOutput { get; set; } = string.Empty;
    public string CustSSDPXML { get; set; } = string.Empty;
    public string CustTTL { get; set; } = string.Empty;
    public string CustUPNPOutput { get; set; } = string.Empty;
    public string CustUPNPXml { get; set; } = string.Empty;
}

public static partial class GeneratedExtensions
{
    public static System.DateTime? FixDbNullNullableDateTime(this object value) => PrineMex.Utilities.Utils.FixDbNullNullableDateTime(value);
}

public partial interface ICloudApiManager
{
    void CheckIfNewCredentialsAreAvailableAndSaveOrUpdate(PrineMex.Utilities.Strings.CloudConfiguration cloudConfiguration);
    PrineMex.Utilities.Strings.CloudConfiguration GetCloudConfiguration(string thisServer);
    PrineMex.LECServiceAgent.Interfaces.ApiModels.MigrateToNetworkDiscovery.CleanUpRulesConfig SiteConfig(PrineMex.Utilities.Strings.CloudConfiguration cloudConfiguration, System.Threading.CancellationToken cancellationToken);
}

public partial interface IIpRescanner
{
}

public partial interface ILogonManager
{
    void GetLastLogon(object asset, System.Data.IDbConnection conn, PrineMex.Utilities.Data.IDB database);
    void InsertLogonUserWithLogonTime(object assetIdNumeric, object ipAddress, object userDomain, object userName, object loggedOn, System.Data.IDbConnection sqlCon, PrineMex.Utilities.Data.IDB db);
}

public partial interface IProcessTableManager
{
    System.Collections.Generic.Dictionary<string, (string Target, string IpAddress)> ProcessTable { get; set; }
}

public partial interface IScanHistory
{
    void LogScan(object e, System.Data.IDbConnection i);
}

public partial interface IScannedAssetRecognitionManager
{
    global::System.Collections.Generic.Dictionary<global::PrineMex.Domain.Enums.AssetField, global::PrineMex.Domain.Enums.AssetChangeSource> ReplaceFieldsFromRecognition(global::PrineMex.Domain.Scanning.IScanningAsset @myDevice, global::System.Collections.Generic.Dictionary<global::PrineMex.Domain.Enums.AssetField, global::PrineMex.Domain.Enums.AssetChangeSource> @fieldChanges = null);
    void SendToRecognition(PrineMex.Domain.Scanning.IScanningAsset computer);
}

public partial interface ISnmp
{
}

public partial interface ISqlRepository
{
    void AddMissingTSysASServersDisabledADColumns(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection);
    void DeleteAdObjectRelation(PrineMex.DL.Infrastructure.DB instance, System.Data.IDbConnection conn, int parent, int child);
    void DeleteEmptyOUUsers(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection);
    void DeleteOldPackageExecutions(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection);
    System.Data.DataTable GetAdObject(PrineMex.DL.Infrastructure.DB instance, System.Data.IDbConnection conn, int objectId);
    int GetAdObjectId(PrineMex.DL.Infrastructure.DB instance, System.Data.IDbConnection sqlConnection, string arg2, string domain);
    System.Data.DataTable GetAdObjectRelations(PrineMex.DL.Infrastructure.DB instance, System.Data.IDbConnection conn, int objectId);
    int GetAssetIdForAssetUnique(PrineMex.DL.Infrastructure.DB instance, string assetUnique);
    int GetCloudConfigurationCount(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection);
    string GetCurrentDateCondition(int days);
    global::PrineMex.Utilities.Strings.InstallationMode GetInstallationMode(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection);
    dynamic GetPackageExecutionIds(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, string thisServer);
    dynamic GetPackageScheduleIds(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, string thisServer);
    object GetSadduserColumn(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection);
    dynamic GetTsysAsServer(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, string thisServer);
    dynamic GetTsysConfigData(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection);
    dynamic GetTsysUpdateData(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection);
    int InsertAdObjectRelation(PrineMex.DL.Infrastructure.DB instance, System.Data.IDbConnection conn, int parent, int child);
    void InsertMissingDefaultGroups(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection);
    void InsertMissingTblAssetCustom(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection);
    void InsertPackageExecutionForPackageSchedule(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, object arg2, string thisServer);
    void InsertTsysUpdate(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection);
    bool IsAdminLoginEnabled(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection);
    void RemoveOldCurrentScans(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, string thisServer);
    System.Collections.Generic.IEnumerable<int> RemoveStaleAdComputerRowsForAsset(PrineMex.DL.Infrastructure.DB instance, System.Data.IDbConnection conn, int objectId, int assetId);
    void SetAdObjectForAdComputer(PrineMex.DL.Infrastructure.DB instance, System.Data.IDbConnection conn, int objectId, int assetId);
    int SetAdObjectManager(PrineMex.DL.Infrastructure.DB instance, System.Data.IDbConnection conn, string subtypeTableName, int objectId, int objectId4);
    void TruncateDeviceRecognition(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection);
    void TruncateRecognitionQueue(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection);
    void UpdateActionPath(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, string thisServer);
    void UpdateAdObjectLastScanned(PrineMex.DL.Infrastructure.DB instance, System.Data.IDbConnection sqlConnection, int objectId);
    void UpdateDefaultPackageShare(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, string thisServer);
    void UpdateInstallationMode(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, global::PrineMex.Utilities.Strings.InstallationMode newInstallationMode);
    void UpdatePackageExecution(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, object arg2, string thisServer);
    void UpdateServiceOnlyTsysConfig(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, string thisServer, int arg3, string license);
    void UpdateTsysConfig(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection, string thisServer, int arg3);
    void UpdateTsysConfigUpdateDate(PrineMex.Utilities.Data.IDB db, System.Data.IDbConnection connection);
    void WriteServiceStatus(PrineMex.Utilities.Data.IDB db, string thisServer, long totalProcessed);
}

public partial interface IUpnp
{
}

public partial interface IWarrantyScanning
{
    void StartScanning();
    void AddAssetIfNeeded(global::PrineMex.Domain.Scanning.IScanningAsset @asset, global::System.Data.IDbConnection @cn);
    void FillScanningAsset(global::PrineMex.Domain.Scanning.IScanningAsset @asset);
    void SaveWarranties(global::PrineMex.Domain.Scanning.IScanningAsset @asset, global::System.Collections.Generic.IEnumerable<global::Miletra.WarrantyScanning.Warranty> @ws, global::System.Data.IDbConnection @cn, bool @fillScanningAsset = false);
    void SaveWarrantyTry(int assetId);
}

// Direct: an agent's scan handed in to this server's /lsagent
public enum LsAgentScanSource { Unknown, ThroughRelayServerService, FileImport, Relay, LsAgentRelay, LsAgentScanProfileAsset, Direct }

public static partial class SimpleUtils
{
    // the date a Linux scan reports as text ("12/01/2023", "2023-12-01 10:00:00"); null when it does not parse
    public static System.DateTime? ConvertStringToDateTime(string arg0) => System.DateTime.TryParse(arg0, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var date) ? date : null;
}

public partial class ScanningLogAdapter<T>
{
    // The numeric order is the threshold order IsLevelAllowed compares against: most severe first.
    private enum Severity { ERROR, WARN, INFORM, DEBUG, VERBOSE, TRACE }
}
