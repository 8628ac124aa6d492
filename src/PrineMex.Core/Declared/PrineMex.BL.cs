// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL;

public interface IScanConfig
{
    object AdRelationsLock { get; set; }
    bool AllowLsPushConfigDownload { get; set; }
    bool AssetIsExcluded(object assetInformation);
    dynamic AutorunLocTable { get; set; }
    dynamic AutorunUniTable { get; set; }
    int AzureAdScanningTargetCache { get; set; }
    dynamic BootConfigurationUniTable { get; set; }
    object BuildLicenseCache();
    bool CanChangeStateOnRescan(int currentState);
    dynamic ChromeOsScanningTargetCache { get; set; }
    dynamic CleanupConfigurationCache { get; set; }
    dynamic CloudConfigurationCache { get; set; }
    int ComputerThreads { get; set; }
    string ConnectionString { get; set; }
    dynamic CredentialEncryption { get; set; }
    object CredentialEncryptionHash { get; set; }
    dynamic CredentialEncryptionManager { get; set; }
    dynamic CredentialManager { get; set; }
    string CurrentDnsDomain { get; set; }
    string CurrentDomain { get; set; }
    string CurrentUser { get; set; }
    int DeploymentThreads { get; set; }
    bool DisableScanQueue { get; set; }
    string EndIpRange { get; set; }
    IEnumerable<dynamic> EventAlerts { get; set; }
    dynamic FeatureUniTable { get; set; }
    List<string> GetAllowedSites(object netbiosName);
    dynamic GetLastScannedEvent(object assetIdNumeric, System.Data.IDbConnection sqlCon, PrineMex.Utilities.Data.IDB db);
    System.Nullable<System.DateTime> GetLastScannedUptime(object assetIdNumeric, System.Data.IDbConnection sqlCon, PrineMex.Utilities.Data.IDB db);
    System.IO.Stream GetMemConfigZippedStream();
    dynamic GroupUniTable { get; set; }
    void IncrementTotalProcessed();
    int IpScanThreads { get; set; }
    bool IsDomain { get; set; }
    dynamic LicenseCache { get; set; }
    int ListenPort { get; set; }
    dynamic MacAddressBlackListFilter { get; set; }
    bool MakeActive(bool arg0);
    bool MakeActiveIndirect(object hyperV, bool arg1);
    int MaxDeploymentThreads { get; set; }
    bool NoGCCollect { get; set; }
    dynamic NTLogFileTable { get; set; }
    dynamic NTLogMessageTable { get; set; }
    dynamic NTLogSourceTable { get; set; }
    dynamic NTLogUserTable { get; set; }
    PrineMex.Domain.Deployment.PackageDeploymentQueues PackageDeploymentQueues { get; set; }
    dynamic PerformanceCounterTargetsCache { get; set; }
    PrineMex.IBL.Privacy.IPrivacyManager PrivacyManager { get; set; }
    dynamic QFEinstalledByTable { get; set; }
    dynamic QFEtable { get; set; }
    dynamic ReliabilityRecordstable { get; set; }
    dynamic ServiceUniTable { get; set; }
    string ServiceVersion { get; set; }
    void SetLastScannedEvent(object assetIdNumeric, System.DateTime value);
    void SetLastScannedUptime(object assetIdNumeric, System.DateTime value);
    bool SetLastSeenForIndirectScans(object hyperV);
    dynamic ShareUniTable { get; set; }
    bool ShouldStopAssetCreation(System.Data.IDbConnection conn);
    bool ShowQueueStatus { get; set; }
    string SiteId { get; set; }
    dynamic SqlRepository { get; set; }
    Dictionary<string, PrineMex.Utilities.IpScanning.SsdpDevice> SsdpDevices { get; set; }
    string StartIpRange { get; set; }
    string ThisServer { get; set; }
    dynamic TotalProcessed { get; set; }
    string TranslateSerial(string serialNumber);
    dynamic TsysAdsiSchedule { get; set; }
    dynamic TsysAsDomainsCache { get; set; }
    dynamic TsysAsOU { get; set; }
    bool TsysAsServersCache { get; set; }
    dynamic TsysAssetGroupScan { get; set; }
    dynamic TsysAssetTypeExclude { get; set; }
    dynamic TsysAsWorkgroups { get; set; }
    dynamic TsysConfig { get; set; }
    dynamic TsysDomainControllers { get; set; }
    dynamic TsysDomainExclude { get; set; }
    dynamic TsysDoNotScan { get; set; }
    dynamic TsysEventIgnore { get; set; }
    dynamic TsysFiles { get; set; }
    dynamic TsysIPExclude { get; set; }
    PrineMex.ISA.ITsysIpLocations TsysIPLocations { get; set; }
    dynamic TsysIpScanRanges { get; set; }
    dynamic TsysLogSchedule { get; set; }
    dynamic TsysMailConfig { get; set; }
    dynamic TsysRegistry { get; set; }
    dynamic TsysSerialsCache { get; set; }
    dynamic TsysUserSchedule { get; set; }
    dynamic TsysWaitTime { get; set; }
    dynamic TsysWarrantyApiKeyCache { get; set; }
    dynamic VMwareWorkspaceOneUemScanningTargetCache { get; set; }
    bool WWWHeaders { get; set; }
}

