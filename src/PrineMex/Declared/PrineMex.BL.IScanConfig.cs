// The scanning service's full IScanConfig (128's ScanConfiguration implements it). It extends the part in
// PrineMex.Core that the API (056) calls; inside this program this declaration is the one its files bind to.
extern alias core;

namespace PrineMex.BL;

public partial interface IScanConfig : core::PrineMex.BL.IScanConfig
{
    object AdRelationsLock { get; }
    bool AssetIsExcluded(global::PrineMex.Domain.Scanning.IScanningAsset @myAsset);
    global::System.Collections.Hashtable AutorunLocTable { get; }
    global::System.Collections.Hashtable AutorunUniTable { get; }
    global::PrineMex.Domain.Helper.IScanningTargetCache<global::PrineMex.Domain.Helper.AzureAdScanningTarget> AzureAdScanningTargetCache { get; }
    global::System.Collections.Hashtable BootConfigurationUniTable { get; }
    global::PrineMex.Utilities.License.ILicenseCache BuildLicenseCache();
    bool CanChangeStateOnRescan(int @state);
    global::PrineMex.Domain.Helper.IScanningTargetCache<global::PrineMex.Domain.Helper.ChromeOsScanningTarget> ChromeOsScanningTargetCache { get; }
    global::PrineMex.Domain.Helper.IConfigurationCache<global::PrineMex.Domain.Helper.CleanupConfiguration> CleanupConfigurationCache { get; }
    global::PrineMex.Domain.Helper.CloudConfigurationCache CloudConfigurationCache { get; set; }
    int ComputerThreads { get; set; }
    string ConnectionString { get; set; }
    global::PrineMex.Domain.Helper.PasswordEncoder CredentialEncryption { get; }
    int? CredentialEncryptionHash { get; }
    global::PrineMex.Utilities.Encryption.ICredentialEncryptionManager CredentialEncryptionManager { get; }
    global::Miletra.Scanning.ICredentialManager CredentialManager { get; }
    string CurrentDnsDomain { get; set; }
    string CurrentDomain { get; set; }
    string CurrentUser { get; set; }
    int DeploymentThreads { get; set; }
    bool DisableScanQueue { get; set; }
    string EndIpRange { get; set; }
    global::System.Collections.Generic.IEnumerable<global::PrineMex.Domain.Helper.EventAlertDefinition> EventAlerts { get; }
    global::System.Collections.Hashtable FeatureUniTable { get; }
    global::System.Collections.Generic.List<string> GetAllowedSites(string @netBiosDomainName);
    global::System.DateTime? GetLastScannedEvent(int @assetId, global::System.Data.IDbConnection @conn, global::PrineMex.Utilities.Data.IDB @db);
    global::System.DateTime? GetLastScannedUptime(int @assetId, global::System.Data.IDbConnection @conn, global::PrineMex.Utilities.Data.IDB @db);
    global::System.Collections.Hashtable GroupUniTable { get; }
    void IncrementTotalProcessed();
    int IpScanThreads { get; set; }
    bool IsDomain { get; set; }
    int ListenPort { get; set; }
    global::PrineMex.LECServiceAgent.BL.IMacAddressBlackListFilter MacAddressBlackListFilter { get; }
    bool MakeActive(bool @defaultActivation = true);
    bool MakeActiveIndirect(global::PrineMex.Domain.Enums.ScannedBy @scannedBy, bool @defaultActivation = true);
    int MaxDeploymentThreads { get; set; }
    bool NoGCCollect { get; set; }
    global::System.Collections.Hashtable NTLogFileTable { get; }
    global::System.Collections.Hashtable NTLogMessageTable { get; }
    global::System.Collections.Hashtable NTLogSourceTable { get; }
    global::System.Collections.Hashtable NTLogUserTable { get; }
    global::PrineMex.Domain.Deployment.PackageDeploymentQueues PackageDeploymentQueues { get; }
    global::PrineMex.Domain.Helper.IScanningTargetCache<global::PrineMex.Domain.Helper.PerformanceCounterTarget> PerformanceCounterTargetsCache { get; }
    global::PrineMex.BL.Credentials.PrivacyManager PrivacyManager { get; set; }
    global::System.Collections.Hashtable QFEinstalledByTable { get; }
    global::System.Collections.Hashtable QFEtable { get; }
    global::System.Collections.Hashtable ReliabilityRecordstable { get; }
    global::System.Collections.Hashtable ServiceUniTable { get; }
    string ServiceVersion { get; set; }
    void SetLastScannedEvent(int @assetId, global::System.DateTime @lastEvent);
    void SetLastScannedUptime(int @assetId, global::System.DateTime @lastEvent);
    bool SetLastSeenForIndirectScans(global::PrineMex.Domain.Enums.ScannedBy @scannedBy);
    global::System.Collections.Hashtable ShareUniTable { get; }
    bool ShouldStopAssetCreation(global::System.Data.IDbConnection @connection);
    string SiteId { get; set; }
    global::PrineMex.ISqlRepository SqlRepository { get; }
    global::System.Collections.Generic.Dictionary<string, global::PrineMex.Utilities.IpScanning.SsdpDevice> SsdpDevices { get; set; }
    string StartIpRange { get; set; }
    string ThisServer { get; set; }
    long TotalProcessed { get; }
    string TranslateSerial(string @serial);
    global::PrineMex.Domain.Helper.TsysAdsiScheduleCache TsysAdsiSchedule { get; }
    global::PrineMex.Domain.Helper.TsysAsDomainsCache TsysAsDomainsCache { get; }
    global::PrineMex.Domain.Helper.TsysAsOUCache TsysAsOU { get; }
    global::PrineMex.Domain.Helper.ITsysASServersCache TsysAsServersCache { get; }
    global::PrineMex.Domain.Helper.TsysAssetGroupScanCache TsysAssetGroupScan { get; }
    global::PrineMex.IBL.DatabaseCache.ITsysAssetTypeExcludeCache TsysAssetTypeExclude { get; }
    global::PrineMex.Domain.Helper.TsysAsWorkgroupsCache TsysAsWorkgroups { get; }
    global::PrineMex.Domain.Helper.TsysDomainControllersCache TsysDomainControllers { get; }
    global::PrineMex.Domain.Helper.ITsysDomainExcludeCache TsysDomainExclude { get; }
    global::PrineMex.Domain.Helper.ITsysDoNotScanCache TsysDoNotScan { get; }
    global::PrineMex.Domain.Helper.TsysEventIgnoreCache TsysEventIgnore { get; }
    global::PrineMex.Domain.Helper.TsysFilesCache TsysFiles { get; }
    global::PrineMex.Domain.Helper.ITsysIPExcludeCache TsysIPExclude { get; }
    global::PrineMex.IDL.Lec.TsysIPLocationsCache TsysIPLocations { get; }
    global::PrineMex.Utilities.Strings.TsysIPScanRangesCache TsysIpScanRanges { get; }
    global::PrineMex.Domain.Helper.TsysLogScheduleCache TsysLogSchedule { get; }
    global::PrineMex.Domain.Helper.TsysMailConfigCache TsysMailConfig { get; }
    global::PrineMex.Domain.Helper.TsysOidLookupCache TsysOidLookup { get; }
    global::PrineMex.Domain.Helper.TsysRegistryCache TsysRegistry { get; }
    global::PrineMex.Domain.Helper.TsysSerialsCache TsysSerialsCache { get; }
    global::PrineMex.Domain.Helper.TsysUserScheduleCache TsysUserSchedule { get; }
    global::PrineMex.Domain.Helper.TsysWaitTimeCache TsysWaitTime { get; }
    global::PrineMex.Domain.Helper.TsysWarrantyApiKeyCache TsysWarrantyApiKeyCache { get; }
    global::PrineMex.Domain.Helper.VMwareWorkspaceOneUemScanningTargetCache VMwareWorkspaceOneUemScanningTargetCache { get; }
    bool WWWHeaders { get; set; }
}
