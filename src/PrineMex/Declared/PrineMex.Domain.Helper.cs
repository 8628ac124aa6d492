// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Helper;

public partial class AssetStateCache
{
    public AssetStateCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.IDL.AzureAd.IAssetStateRepository arg1) { }
    public dynamic GetCachedItems() => throw new NotImplementedException();
}

public partial class AzureAdScanningTarget
{
}

public partial class AzureAdScanningTargetCache
{
    public AzureAdScanningTargetCache(PrineMex.IDL.Scanning.IAzureAdScanningTargetRepository arg0, Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.Config.ScanConfiguration arg2) { }
}

public partial class AzureScanningTarget
{
}

public partial class CaseInsensitiveRelationsCache<T>
{
}

public partial class ChromeOsScanningTarget
{
}

public partial class ChromeOsScanningTargetCache
{
    public ChromeOsScanningTargetCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.Domain.Scanning.IChromeOsScanningTargetRepository arg1, PrineMex.Config.ScanConfiguration arg2) { }
}

public partial class CleanupConfiguration
{
}

public partial class CleanupConfigurationCache
{
    public CleanupConfigurationCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.IDL.Configuration.ICleanupConfigurationRepository arg1, PrineMex.Config.ScanConfiguration arg2) { }
}

public partial class CloudConfigurationCache
{
    public bool Config { get; set; }
}

public static partial class ConfigUpdateItem
{
    public static dynamic AdSchedule { get; set; }
    public static dynamic AsDomains { get; set; }
    public static dynamic AssetStates { get; set; }
    public static dynamic AsSites { get; set; }
    public static dynamic CleanupConfiguration { get; set; }
    public static dynamic CloudConfiguration { get; set; }
    public static dynamic CloudEncryption { get; set; }
    public static dynamic Credentials { get; set; }
    public static dynamic DeploymentPackageSchedules { get; set; }
    public static dynamic DeploymentWizardRunCaches { get; set; }
    public static dynamic DomainControllers { get; set; }
    public static dynamic DomainExcludes { get; set; }
    public static dynamic DoNotScans { get; set; }
    public static dynamic EventAlertsFilter { get; set; }
    public static dynamic EventIgnore { get; set; }
    public static dynamic HtblAgentOptions { get; set; }
    public static dynamic HtblEmailAccounts { get; set; }
    public static dynamic HtblEmailFilters { get; set; }
    public static dynamic HtblEmailTemplates { get; set; }
    public static dynamic IomtDeduplicationRules { get; set; }
    public static dynamic IPExcludes { get; set; }
    public static dynamic IPScanRanges { get; set; }
    public static dynamic LdapConfigurations { get; set; }
    public static dynamic License { get; set; }
    public static dynamic MacBlacklist { get; set; }
    public static dynamic ManufacturerTranslation { get; set; }
    public static dynamic MetricsCloudSettings { get; set; }
    public static dynamic ModelTranslation { get; set; }
    public static dynamic ReportFooters { get; set; }
    public static dynamic ScanningData { get; set; }
    public static dynamic SerialTranslation { get; set; }
    public static dynamic Servers { get; set; }
    public static dynamic ServiceSettings { get; set; }
    public static dynamic SystemSkuTranslation { get; set; }
    public static dynamic TblAssetGroups { get; set; }
    public static dynamic TsysAsOu { get; set; }
    public static dynamic TsysAssetGroupScan { get; set; }
    public static dynamic TsysAssetTypeExclude { get; set; }
    public static dynamic TsysAsWorkgroups { get; set; }
    public static dynamic TsysFiles { get; set; }
    public static dynamic TsysIPLocations { get; set; }
    public static dynamic TsysLogSchedule { get; set; }
    public static dynamic TsysMailConfig { get; set; }
    public static dynamic TsysOidLookup { get; set; }
    public static dynamic TsysRegistry { get; set; }
    public static dynamic TsysUpdateAwsTargets { get; set; }
    public static dynamic TsysUpdateAzureAdTargets { get; set; }
    public static dynamic TsysUpdateAzureTargets { get; set; }
    public static dynamic TsysUpdateChromeOsTargets { get; set; }
    public static dynamic TsysUpdateIntuneTargets { get; set; }
    public static dynamic TsysUpdateIntuneTargetsV2 { get; set; }
    public static dynamic TsysUpdateOffice365Targets { get; set; }
    public static dynamic TsysUpdateOffice365TargetsV2 { get; set; }
    public static dynamic TsysUpdatePerformanceCounterTargets { get; set; }
    public static dynamic TsysUpdateSccmTargets { get; set; }
    public static dynamic TsysWaitTime { get; set; }
    public static dynamic UserSchedule { get; set; }
    public static dynamic WarrantyApiKeyLastModificationDate { get; set; }
}

public static partial class ErrorCode
{
    public static object OK { get; set; }
}

public partial class EventAlertDefinition
{
}

public partial class EventAlertFilter
{
}

public partial class FibonacciHeap<T1, T2>
{
    public FibonacciHeap(object arg0, bool arg1) { }
}

public partial class FileLogger
{
    public FileLogger(PrineMex.Logging.LogSection macBlacklist) { }
}

public partial interface IConfigurationCache<T>
{
    T ThisServerCachedConfiguration { get; }
    void RefreshCache(System.Nullable<System.DateTime> dtUpdate, System.Data.IDbConnection sqlConn);
}

public partial interface IGraphQLClient
{
}

public partial interface IHeap<T1, T2>
{
}

public partial class InitialNetworkInterfacesCache
{
    public InitialNetworkInterfacesCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.IDL.AzureAd.ISystemInitialNetworkInterfaceRepository arg1, PrineMex.Config.ScanConfiguration arg2) { }
}

public partial class IntuneScanningTarget
{
}

public partial class IntuneScanningTargetCache
{
    public IntuneScanningTargetCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.IDL.Scanning.IIntuneScanningTargetRepository arg1, PrineMex.Config.ScanConfiguration arg2) { }
}

public partial class IntuneV2ScanningTarget
{
}

public partial class IntuneV2ScanningTargetCache
{
    public IntuneV2ScanningTargetCache(PrineMex.IDL.Scanning.IIntuneV2ScanningTargetRepository arg0, Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.Config.ScanConfiguration arg2) { }
}

public partial interface IScanningTargetCache<T>
{
}

public partial interface ITsysASServersCache
{
    PrineMex.IBL.DatabaseCache.ITsysASServersCachedRow ThisServer { get; set; }
}

public partial interface ITsysAssetTypeExcludeCachedRow
{
    object Id { get; set; }
}

public partial interface ITsysDomainExcludeCache
{
}

public partial interface ITsysDoNotScanCache
{
}

public partial interface ITsysIPExcludeCache
{
}

public partial class LdapConfigurationCache
{
    public LdapConfigurationCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.IDL.Configuration.ILdapConfigurationRepository arg1, PrineMex.Config.ScanConfiguration arg2) { }
}

public static partial class LecSettings
{
    public static double LecMultiregionConfigCooldownInMinutes { get; set; }
}

public partial class MultiregionConfig
{
}

public partial class Office365ScanningTargetCache
{
    public Office365ScanningTargetCache(PrineMex.IDL.Scanning.IOffice365ScanningTargetRepository arg0, Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.Config.ScanConfiguration arg2) { }
}

public partial class Office365V2ScanningTargetCache
{
    public Office365V2ScanningTargetCache(PrineMex.IDL.Scanning.IOffice365V2ScanningTargetRepository arg0, Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.Config.ScanConfiguration arg2) { }
}

public partial class PackageStepCondition
{
    public string Value { get; set; }
}

public partial class PasswordEncoder
{
    public string DecodePassword(string password) => throw new NotImplementedException();
    public string EncodePassword(string password) => throw new NotImplementedException();
}

public partial class PerformanceCounterTarget
{
}

public partial class PerformanceCounterTargetsCache
{
    public PerformanceCounterTargetsCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.IDL.AzureAd.IPerformanceCounterTargetRepository arg1) { }
}

public partial class RelationsCache<T1, T2>
{
}

public partial class RemoteConfigurationCache
{
}

public partial class SccmScanningTarget
{
}

public partial class SccmScanningTargetCache
{
    public SccmScanningTargetCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.IDL.Scanning.ISccmScanningTargetRepository arg1, PrineMex.Config.ScanConfiguration arg2) { }
}

public partial class TsysAdsiScheduleCache
{
    public TsysAdsiScheduleCache(PrineMex.Config.ScanConfiguration arg0) { }
}

public partial class TsysAirWatchScanningTargetCredentialCache
{
}

public partial class TsysAsDomainsCache
{
    public TsysAsDomainsCache(PrineMex.Config.ScanConfiguration arg0) { }
}

public partial class TsysAsOUCache
{
    public TsysAsOUCache(PrineMex.Config.ScanConfiguration arg0) { }
}

public partial class TsysASServersCache : PrineMex.Domain.Helper.ITsysASServersCache
{
    public TsysASServersCache(PrineMex.Config.ScanConfiguration arg0) { }
    public PrineMex.IBL.DatabaseCache.ITsysASServersCachedRow ThisServer { get; set; }
}

public partial class TsysAssetGroupScanCache
{
    public TsysAssetGroupScanCache(PrineMex.Config.ScanConfiguration arg0) { }
}

public partial class TsysAssetTypeExcludeCache : PrineMex.IBL.DatabaseCache.ITsysAssetTypeExcludeCache
{
    public TsysAssetTypeExcludeCache(PrineMex.Config.ScanConfiguration arg0) { }
}

public partial class TsysAsSitesCache
{
    public TsysAsSitesCache(PrineMex.Config.ScanConfiguration arg0) { }
}

public partial class TsysAsWorkgroupsCache
{
    public TsysAsWorkgroupsCache(PrineMex.Config.ScanConfiguration arg0) { }
}

public partial class TsysAwsScanningRegionCredentialCache
{
}

public partial class TsysAzureAdScanningTargetCredentialCache
{
}

public partial class TsysAzureScanningTargetCredentialCache
{
}

public partial class TsysChromeOsScanningTargetCredentialCache
{
}

public partial class TsysCredentialsCache
{
    public TsysCredentialsCache(PrineMex.Config.ScanConfiguration arg0) { }
}

public partial class TsysDomainControllersCache
{
    public TsysDomainControllersCache(PrineMex.Config.ScanConfiguration arg0) { }
}

public partial class TsysDomainCredentialsCache
{
}

public partial class TsysDomainExcludeCache : PrineMex.Domain.Helper.ITsysDomainExcludeCache
{
    public TsysDomainExcludeCache(PrineMex.Config.ScanConfiguration arg0) { }
}

public partial class TsysDoNotScanCache : PrineMex.Domain.Helper.ITsysDoNotScanCache
{
    public TsysDoNotScanCache(PrineMex.Config.ScanConfiguration arg0) { }
}

public partial class TsysEventAlertsCache
{
}

public partial class TsysEventfilterCache
{
}

public partial class TsysEventfilterCachedRow
{
    public object Compare { get; set; }
    public object CompareValue { get; set; }
    public object Operator { get; set; }
}

public partial class TsysEventIgnoreCache
{
}

public partial class TsysFilesCache
{
}

public partial class TsysIntuneScanningTargetCredentialCache
{
}

public partial class TsysIntuneV2ScanningTargetCredentialCache
{
}

public partial class TsysIomtDeduplicationCache
{
}

public partial class TsysIPExcludeCache : PrineMex.Domain.Helper.ITsysIPExcludeCache
{
    public TsysIPExcludeCache(PrineMex.Config.ScanConfiguration arg0) { }
}

public partial class TsysIPRangeCredentialsCache
{
}

public partial class TsysLogScheduleCache
{
    public TsysLogScheduleCache(PrineMex.Config.ScanConfiguration arg0) { }
}

public partial class TsysMailConfigCache
{
    public TsysMailConfigCache(PrineMex.Config.ScanConfiguration arg0) { }
}

public partial class TsysManufacturerTranslationCache
{
}

public partial class TsysModelTranslationCache
{
}

public partial class TsysO365ScanningTargetCredentialCache
{
}

public partial class TsysO365V2ScanningTargetCredentialCache
{
}

public partial class TsysOidLookupCache
{
}

public partial class TsysRegistryCache
{
}

public partial class TsysSccmScanningTargetCredentialCache
{
}

public partial class TsysSerialsCache
{
}

public partial class TsysSerialTranslationCache
{
}

public partial class TsysSystemSkuTranslationCache
{
}

public partial class TsysUniqueIPCredentialsCache
{
}

public partial class TsysUniqueWindowsCredentialsCache
{
}

public partial class TsysUserScheduleCache
{
    public TsysUserScheduleCache(PrineMex.Config.ScanConfiguration arg0) { }
}

public partial class TsysWaitTimeCache
{
}

public partial class TsysWarrantyApiKeyCache
{
}

public partial class VMwareWorkspaceOneUemScanningTargetCache
{
    public VMwareWorkspaceOneUemScanningTargetCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.IDL.ScanningTargets.IVMwareWorkspaceOneUemScanningTargetRepository arg1, PrineMex.Config.ScanConfiguration arg2) { }
}
