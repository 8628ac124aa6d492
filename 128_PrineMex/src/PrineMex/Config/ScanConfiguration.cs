/*
 * Holds the scanning service's in-memory configuration and the shared state its worker threads
 * use. The constructor builds dozens of database-backed caches, most of which receive this
 * instance, and Refresh reloads them by handing each one its last-changed timestamp from the
 * single tsysupdate row. At startup, InitCredentialEncryption re-encodes stored secrets from the
 * static key to the current credential encryption, and InitDatabase brings tsysconfig, tsysupdate
 * and package executions into a consistent state. Deployment queues, per-asset timestamps and
 * lookup tables are each paired with their own lock objects. A throttled digital-license check,
 * serialized by one lock, decides together with the asset limit whether asset creation must stop.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Miletra.EF.Toolkit;
using Miletra.FeatureToggles;
using Miletra.Scanning;
using PrineMex.BL;
using PrineMex.BL.Credentials;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Deployment;
using PrineMex.BL.Echo;
using PrineMex.BL.Licenses;
using PrineMex.BL.Scanning;
using PrineMex.DL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.AzureAd;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Deployment;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ExtendedDisplay;
using PrineMex.Domain.Helper;
using PrineMex.Domain.Lec;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.Domain.Requests.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Helper;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Deployment;
using PrineMex.IBL.Echo;
using PrineMex.IBL.ScanningEngine;
using PrineMex.IDL;
using PrineMex.IDL.ActiveDirectory;
using PrineMex.IDL.AzureAd;
using PrineMex.IDL.Configuration;
using PrineMex.IDL.IpScanning;
using PrineMex.IDL.Lec;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.IDL.Scanning;
using PrineMex.IDL.ScanningTargets;
using PrineMex.LECServiceAgent.BL;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Enterprise;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Exceptions;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.Logging;
using PrineMex.SA.LecService;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Collections;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Csv;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.DistributedLocking;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.IpScanning;
using PrineMex.Utilities.License;
using PrineMex.Utilities.License.LicenseFactories;
using PrineMex.Utilities.Sql;
using PrineMex.Utilities.Strings;
using Miletra.VCenterScanning.Domain;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.DependencyInjection;
using ICredentialManager = Miletra.Scanning.ICredentialManager;
using Utilities = PrineMex.Utilities;

namespace PrineMex.Config
{
    public class ScanConfiguration : IScanConfig, IDataTranslator
    {
        #region Fields

        /// <summary>
        /// Built in the constructor around this instance and the ILapsCredentialManager from the
        /// service provider, then exposed unchanged through CredentialManager.
        /// </summary>
        private readonly ICredentialManager credentialManager;

        #region Credential encryption
        /// <summary>
        /// Null until SetupCredentialEncryptionManager runs, and replaced whenever the
        /// EncryptionVersion in tsysconfig differs from the cached encryptionVersion.
        /// StaticKeyEncryption falls back to a default while this is null, but CredentialEncryption
        /// and CredentialEncryptionHash dereference it directly.
        /// </summary>
        private ICredentialEncryptionManager credentialEncryptionManager;
        /// <summary>
        /// The EncryptionVersion read from tsysconfig the last time a manager was built. It is null
        /// before the first setup, so the first call to SetupCredentialEncryptionManager always
        /// builds a manager.
        /// </summary>
        private int? encryptionVersion;
        #endregion

        #region Connection string
        /// <summary>
        /// Holds the value after SetApplicationName has rewritten it, so every connection opened
        /// from it carries an application name that starts with "LsService".
        /// </summary>
        private string connectionString;
        #endregion

        #region DateTimes
        /// <summary>
        /// Stores the DeploymentPackageSchedules timestamp from tsysupdate that was last acted on.
        /// Because it starts at MinValue, the first refresh that finds a non-null column always
        /// rebuilds the deployment schedules.
        /// </summary>
        private DateTime lastDeployment = DateTime.MinValue;
        /// <summary>
        /// Stores the LsAgentConfiguration timestamp that ValidateRelayRequests last completed. An
        /// equal, non-null column value makes the next refresh skip relay validation.
        /// </summary>
        private DateTime lastRelayRequestExecution = DateTime.MinValue;
        private ILicenseCache licenseCache;
        /// <summary>
        /// Static, so the value is shared by every instance and survives a replacement of this
        /// object. It is set only after a fetched license passes IsValidDigitalLicense. Its
        /// TimeToLive drives the six-hour shortcut in VerifyDigitalLicense and the 24-hour grace
        /// period in HandleTransientCloudFailure.
        /// </summary>
        private static Service.Config.DigitalLicense cachedDigitalLicense;
        /// <summary>
        /// Result of the last digital-license evaluation. It is read together with
        /// isCloudLinkActive whenever verification is skipped, and it is cleared by each failing
        /// path of the verification helpers.
        /// </summary>
        private bool isDigitalLicenseValid = false;
        /// <summary>
        /// UTC time of the last cloud-link check. TryGetDigitalLicense and CheckCloudLinkActive
        /// update it, and IsCloudSyncLinkActive compares it against the check interval.
        /// </summary>
        private DateTime lastCloudLinkCheck = DateTime.MinValue;
        /// <summary>
        /// UTC time before which IsCloudSyncLinkActive skips verification entirely and returns the
        /// cached flags. HandleTransientCloudFailure pushes it forward by the multiregion cooldown.
        /// </summary>
        private DateTime digitalLicenseRetryAfter = DateTime.MinValue;
        /// <summary>
        /// After failed reverification of digital license the service should not use the previous verifed for a 24 hours.
        /// If this field is true, on reavaluation of the digital license the service should use the previous verifed if less than 24 hours ago. 
        /// False when no digital license was ever provided or the service could not verify it for more than 24 hours
        /// </summary>
        private bool isCloudLinkActive = false;
        /// <summary>
        /// Taken by IsCloudSyncLinkActive around the whole check, so VerifyDigitalLicense and its
        /// helpers never run concurrently and never write the digital-license fields from two
        /// threads at once.
        /// </summary>
        private readonly object digitalLicenseLock = new object();
        #endregion

        /// <summary>
        /// Created once and never replaced. ResetDeploymentSchedule locks its own list locks before
        /// clearing its lists.
        /// </summary>
        private readonly PackageDeploymentQueues packageDeploymentQueues = new PackageDeploymentQueues();

        private readonly object deployerWaitQueueLock = new object();
        /// <summary>
        /// Pairs of long keys and packages. The property setter replaces the whole list under
        /// deployerWaitQueueLock instead of changing it in place.
        /// </summary>
        private List<KeyValuePair<long, DeploymentPackage>> deployerWaitQueue = new List<KeyValuePair<long, DeploymentPackage>>();

        private readonly object packageScheduleListLock = new object();
        private List<DeploymentPackage> packageScheduleList = new List<DeploymentPackage>();

        private readonly object packageProcessListLock = new object();
        private List<DeploymentPackage> packageProcessList = new List<DeploymentPackage>();

        private readonly object deploymentScheduleListLock = new object();
        /// <summary>
        /// Static, so every instance returns the same list. Because the property setter throws, the
        /// reference assigned here is the only one the property ever returns.
        /// </summary>
        private static List<DeploymentPackage> deploymentScheduleList = new List<DeploymentPackage>();

        private readonly object deploymentAfterScanListLock = new object();
        private static List<DeploymentPackage> deploymentAfterScanList = new List<DeploymentPackage>();

        private readonly object deploymentRunNowListLock = new object();
        private static List<DeploymentPackage> deploymentRunNowList = new List<DeploymentPackage>();

        private readonly object deploymentProcessPriorityQueueLock = new object();
        /// <summary>
        /// A static heap that is shared by all instances. The property exposes it, but its setter
        /// throws, so the instance is never swapped.
        /// </summary>
        private static IHeap<long, DeploymentPackage> deploymentProcessPriorityQueue = new FibonacciHeap<long, DeploymentPackage>(null, false);

        private readonly object afterScanDeployQueueLock = new object();
        /// <summary>
        /// ConcurrentQueue handles concurrent enqueue and dequeue itself. The surrounding lock only
        /// guards the read of the static field.
        /// </summary>
        private static ConcurrentQueue<string> afterScanDeployQueue = new ConcurrentQueue<string>();

        private readonly object lastDeploymentLock = new object();

        private readonly object lastRelayRequestExecutionLock = new object();

        /// <summary>
        /// Readonly caches without an initializer are built in the constructor, most of them with
        /// this instance as an argument. Caches that have initializers need no arguments and exist
        /// before the constructor body runs.
        /// </summary>
        private readonly TsysAdsiScheduleCache tsysAdsiSchedule;
        private readonly TsysAsDomainsCache tsysAsDomainsCache;
        private readonly TsysAsOUCache tsysAsOU;
        private readonly ITsysASServersCache tsysAsServersCache;

        private readonly TblAssetGroupsCache tblAssetGroups = new TblAssetGroupsCache();
        private readonly TsysAssetGroupScanCache tsysAssetGroupScan;
        private readonly ITsysAssetTypeExcludeCache tsysAssetTypeExclude;
        private readonly TsysAsSitesCache tsysAsSites;
        private readonly TsysAsWorkgroupsCache tsysAsWorkgroups;

        private readonly TsysConfigCache tsysConfig = new TsysConfigCache();
        private readonly TsysCredentialsCache tsysCredentials;
        private readonly TsysDomainControllersCache tsysDomainControllers;
        private readonly TsysDomainCredentialsCache tsysDomainCredentials = new TsysDomainCredentialsCache();
        private readonly ITsysDomainExcludeCache tsysDomainExclude;
        private readonly ITsysDoNotScanCache tsysDoNotScan;

        private readonly TsysEventAlertsCache tsysEventAlerts = new TsysEventAlertsCache();
        private readonly TsysEventfilterCache tsysEventfilter = new TsysEventfilterCache();
        private readonly TsysEventIgnoreCache tsysEventIgnore = new TsysEventIgnoreCache();

        private readonly TsysFilesCache tsysFiles = new TsysFilesCache();
        private readonly ITsysIPExcludeCache tsysIPExclude;
        private readonly TsysIPLocationsCache tsysIPLocations = new TsysIPLocationsCache();
        private readonly TsysIPRangeCredentialsCache tsysIPRangeCredentials = new TsysIPRangeCredentialsCache();
        private readonly TsysIPScanRangesCache tsysIpScanRanges;

        private readonly TsysLogScheduleCache tsysLogSchedule;

        private readonly TsysMacBlacklistCache tsysMacBlacklist = new TsysMacBlacklistCache();
        /// <summary>
        /// Not readonly because Refresh swaps in a new filter whenever the MAC blacklist cache
        /// reports an update. Until then it is built over a fresh TsysMacBlacklistCache that is a
        /// separate object from tsysMacBlacklist.
        /// </summary>
        private IMacAddressBlackListFilter macAddressBlackListFilter = new MacAddressBlackListFilter(new FileLogger(LogSection.MacBlacklist), new TsysMacBlacklistCache());
        private readonly TsysMailConfigCache tsysMailConfig;
        private readonly HtblEmailAccountsCache htblEmailAccounts;
        private readonly HtblEmailFiltersCache htblEmailFilters = new HtblEmailFiltersCache();
        private readonly HtblEmailTemplateCache htblEmailTemplates = new HtblEmailTemplateCache();
        private readonly HtblAgentOptionsCache htblAgentOptions = new HtblAgentOptionsCache();

        private readonly TsysManufacturerTranslationCache tsysManufacturerTranslation = new TsysManufacturerTranslationCache();
        private readonly TsysModelTranslationCache tsysModelTranslation = new TsysModelTranslationCache();

        private readonly TsysOidLookupCache tsysOidLookup = new TsysOidLookupCache();

        private readonly TsysRegistryCache tsysRegistry = new TsysRegistryCache();

        private readonly TsysSerialsCache tsysSerialsCache = new TsysSerialsCache();
        private readonly TsysSerialTranslationCache tsysSerialTranslation = new TsysSerialTranslationCache();
        private readonly TsysSystemSkuTranslationCache tsysSystemSkuTranslation = new TsysSystemSkuTranslationCache();

        private readonly TsysUniqueIPCredentialsCache tsysUniqueIpCredentials = new TsysUniqueIPCredentialsCache();
        private readonly TsysUniqueWindowsCredentialsCache tsysUniqueWindowsCredentials = new TsysUniqueWindowsCredentialsCache();

        private readonly TsysUserScheduleCache tsysUserSchedule;

        private readonly TsysWaitTimeCache tsysWaitTime = new TsysWaitTimeCache();

        private readonly HtblFooterAttachmentsCache htblFooterAttachements = new HtblFooterAttachmentsCache();

        /// <summary>
        /// The Office 365, AWS, Azure, Intune, ChromeOS, SCCM and Workspace ONE target caches are
        /// all built in the constructor from repositories that the service provider resolves.
        /// </summary>
        private readonly Office365ScanningTargetCache office365ScanningTargetCache;
        private readonly Office365V2ScanningTargetCache office365V2ScanningTargetCache;
        private readonly TsysO365ScanningTargetCredentialCache tsysO365ScanningTargetCredentials = new TsysO365ScanningTargetCredentialCache();
        private readonly TsysO365V2ScanningTargetCredentialCache tsysO365V2ScanningTargetCredentials = new TsysO365V2ScanningTargetCredentialCache();

        private readonly AwsScanningRegionCache awsScanningRegions;
        private readonly TsysAwsScanningRegionCredentialCache tsysAwsScanningRegionCredentials = new TsysAwsScanningRegionCredentialCache();

        /// <summary>
        /// The target caches typed as IScanningTargetCache are refreshed through Update(timestamp,
        /// connection). The credential relation caches next to them are refreshed separately, in
        /// RefreshCredentials.
        /// </summary>
        private readonly IScanningTargetCache<AzureScanningTarget> azureScanningTargetCache;
        private readonly TsysAzureScanningTargetCredentialCache tsysAzureScanningTargetCredentials = new TsysAzureScanningTargetCredentialCache();

        private readonly TsysAzureAdScanningTargetCredentialCache tsysAzureAdScanningTargetCredentials = new TsysAzureAdScanningTargetCredentialCache();

        private readonly IScanningTargetCache<SccmScanningTarget> sccmScanningTargetCache;

        private readonly IScanningTargetCache<IntuneScanningTarget> intuneScanningTargetCache;
        private readonly IScanningTargetCache<IntuneV2ScanningTarget> intuneV2ScanningTargetCache;
        private readonly TsysIntuneScanningTargetCredentialCache tsysIntuneScanningTargetCredentials = new TsysIntuneScanningTargetCredentialCache();
        private readonly TsysIntuneV2ScanningTargetCredentialCache tsysIntuneV2ScanningTargetCredentials = new TsysIntuneV2ScanningTargetCredentialCache();

        /// <summary>
        /// Built only when the MS Graph Azure AD scanning toggle is on, and null otherwise. Refresh
        /// and RefreshCredentials check the same toggle before touching it.
        /// </summary>
        private readonly IScanningTargetCache<AzureAdScanningTarget> azureAdScanningTargetCache;
        private readonly IScanningTargetCache<PerformanceCounterTarget> performanceCounterTargetsCache;

        private readonly IScanningTargetCache<ChromeOsScanningTarget> chromeOsScanningTargetCache;
        private readonly TsysChromeOsScanningTargetCredentialCache tsysChromeOsScanningTargetCredentials = new TsysChromeOsScanningTargetCredentialCache();

        private readonly TsysSccmScanningTargetCredentialCache tsysSccmScanningTargetCredentials = new TsysSccmScanningTargetCredentialCache();

        private readonly VMwareWorkspaceOneUemScanningTargetCache vmwareWorkspaceOneUemScanningTargetCache;
        private readonly TsysAirWatchScanningTargetCredentialCache tsysAirWatchScanningTargetCredentials = new TsysAirWatchScanningTargetCredentialCache();

        private readonly InitialNetworkInterfacesCache initialNetworkInterfacesCache;
        private readonly RemoteConfigurationCache remoteConfigurationCache;
        /// <summary>
        /// Not readonly because the public CloudConfigurationCache setter can replace it. The
        /// constructor assigns it through that property.
        /// </summary>
        private CloudConfigurationCache cloudConfigurationCache;

        private readonly LdapConfigurationCache ldapConfigurationCache;

        private readonly AssetStateCache assetStateCache;
        /// <summary>
        /// Null until CacheExtendedDisplays runs, after which the whole list is replaced at once.
        /// </summary>
        private List<ExtendedDisplayUni> extendedDisplayUniCache;
        private string cachedMonitorFileHash;

        /// <summary>
        /// Created only when the cloud scanning credential encryption toggle is on. Otherwise it
        /// stays null, and AddCloudEncryptionMapping adds no refresh entry that would dereference
        /// it.
        /// </summary>
        private CloudEncryptionCache cloudEncryptionCache;

        private readonly IConfigurationCache<CleanupConfiguration> cleanupConfigurationCache;

        private readonly TsysWarrantyApiKeyCache tsysWarrantyApiKeyCache;

        private readonly TsysIomtDeduplicationCache tsysIomtDeduplicationCache = new TsysIomtDeduplicationCache();

        private readonly IEchoRelayConfigManagerFactory echoRelayConfigManagerFactory;
        private readonly IRegistryManager registryManager;
        private readonly IDbContextFactory dbContextFactory;
        private readonly Utilities.IDateTimeService dateTimeService;
        private readonly ISystemPackageManager systemPackageManager;
        private readonly IPackageStepConditionManager packageStepConditionManager;
        private readonly ISystemUpdateRepository systemUpdateRepository;
        /// <summary>
        /// Assigned from outside through the PrivacyManager property. BuildLicenseCache passes its
        /// current value on, so it must be set before a license cache is built.
        /// </summary>
        private PrivacyManager privacyManager;
        private MetricsCloudCommunicator metricsCloudCommunicator;
        private readonly ISqlRepository sqlRepository;

        private readonly object adRelationsLock = new object();
        /// <summary>
        /// Plain fields without locks, unlike the string settings below, which each have their own
        /// lock object.
        /// </summary>
        private bool isDomain = false;
        private bool scanServerIsVistaOrLater = false;

        private readonly object currentDnsDomainLock = new object();
        /// <summary>
        /// Each string setting has a dedicated lock, so a reader never blocks on a different
        /// setting. All of them start as an empty string rather than null.
        /// </summary>
        private string currentDnsDomain = string.Empty;

        private readonly object currentDomainLock = new object();
        private string currentDomain = string.Empty;

        private readonly object currentUserLock = new object();
        private string currentUser = string.Empty;

        private readonly object thisServerLock = new object();
        private string thisServer = string.Empty;

        private readonly object siteIdLock = new object();
        private string siteId = string.Empty;

        private readonly object localIpAddressesLock = new object();
        /// <summary>
        /// Exposed together with LockLocalIpAddresses. The list itself is never replaced, so
        /// callers must hold that lock while they enumerate or change it.
        /// </summary>
        private readonly List<Ipv4AndMask> localIpAddresses = new List<Ipv4AndMask>();

        private readonly object switchRangeLookupsLock = new object();
        /// <summary>
        /// Keys are strings and values are DateTimes. Like the IP list, it is never replaced and is
        /// guarded only by the lock object that is exposed with it.
        /// </summary>
        private readonly Dictionary<string, DateTime> switchRangeLookups = new Dictionary<string, DateTime>();

        private string interfaceName;
        private string startIpRange;
        private string endIpRange;
        private bool modeDebug = false;
        private bool disableAutoUpdate = false;
        private bool enableAutoUpdate = false;
        private bool showQueueStatus = false;
        private bool disableScanQueue = false;
        private bool wwwHeaders = false;
        /// <summary>
        /// Both flags start true, while the other switches in this block start false.
        /// </summary>
        private bool noGCCollect = true;
        private bool waitForPendingFinalizers = true;
        private bool enableServicePortOnHttp = false;
        private bool useCustomSSLCertificate = false;
        private string certificateThumbPrint = string.Empty;
        private string certificateHashAlgorithm = string.Empty;
        private int listenPort;
        private bool isNewInstall = false;
        private int sqlServerVersion = 0;
        private string sqlServerVersionFull = string.Empty;
        private string sqlServerCompatibility = string.Empty;
        private SqlServerEngines sqlServerEngine;

        private readonly object serviceVersionLock = new object();
        private string serviceVersion = string.Empty;

        /// <summary>
        /// Read and written only through Interlocked, so the 64-bit counter stays consistent across
        /// threads.
        /// </summary>
        private long totalProcessed;
        private int computerThreads = 0;
        private int ipScanThreads = 0;
        private int maxDeploymentThreads = 0;
        private int deploymentThreads = 0;

        /// <summary>
        /// Each Hashtable is paired with its own lock object, and both are exposed so that callers
        /// can hold the lock across a lookup followed by an insert. Hashtable by itself only
        /// supports many readers with a single writer.
        /// </summary>
        private readonly Hashtable shareUniTable = new Hashtable();
        private readonly object shareUniTableLock = new object();

        private readonly Hashtable groupUniTable = new Hashtable();
        private readonly object groupUniTableLock = new object();

        private readonly Hashtable bootConfigurationUniTable = new Hashtable();
        private readonly object bootConfigurationUniTableLock = new object();

        private readonly Hashtable autorunUniTable = new Hashtable();
        private readonly object autorunUniTableLock = new object();

        private readonly Hashtable autorunLocTable = new Hashtable();
        private readonly object autorunLocTableLock = new object();

        private readonly Hashtable serviceUniTable = new Hashtable();
        private readonly object serviceUniTableLock = new object();

        private readonly Hashtable ntLogFileTable = new Hashtable();
        private readonly object ntLogFileTableLock = new object();

        private readonly Hashtable ntLogMessageTable = new Hashtable();
        private readonly object ntLogMessageTableLock = new object();

        private readonly Hashtable ntLogSourceTable = new Hashtable();
        private readonly object ntLogSourceTableLock = new object();

        private readonly Hashtable ntLogUserTable = new Hashtable();
        private readonly object ntLogUserTableLock = new object();

        private readonly Hashtable qfeInstalledByTable = new Hashtable();
        private readonly object qfeInstalledByTableLock = new object();

        private readonly Hashtable qfeTable = new Hashtable();
        private readonly object qfeTableLock = new object();

        private readonly Hashtable reliabilityRecordsTable = new Hashtable();
        private readonly object reliabilityRecordsTableLock = new object();

        private readonly Hashtable featureUniTable = new Hashtable();
        private readonly object featureUniTableLock = new object();

        /// <summary>
        /// Replaceable through its setter. LockSsdpDevices is a fixed object, so it stays valid
        /// when the dictionary is swapped.
        /// </summary>
        private Dictionary<string, SsdpDevice> ssdpDevices = new Dictionary<string, SsdpDevice>();
        private readonly object ssdpDevicesLock = new object();

        #endregion

        /// <summary>
        /// Resolves the shared services first, then validates and rewrites the connection string,
        /// then builds the caches that need this instance. Several caches call back into this
        /// object, so they are created only after credentialManager and ConnectionString are set.
        /// </summary>
        public ScanConfiguration(string connectionString, IServiceProvider serviceProvider)
        {
            echoRelayConfigManagerFactory = serviceProvider.GetRequiredService<IEchoRelayConfigManagerFactory>();
            registryManager = serviceProvider.GetRequiredService<IRegistryManager>();
            var dbContextFactory = serviceProvider.GetRequiredService<IDbContextFactory>();
            this.dbContextFactory = dbContextFactory;
            dateTimeService = serviceProvider.GetRequiredService<Utilities.IDateTimeService>();
            sqlRepository = serviceProvider.GetRequiredService<ISqlRepository>();
            // Rejects null, empty and whitespace-only values alike. All of them raise
            // ArgumentNullException, even though the last two are not null.
            if (string.IsNullOrWhiteSpace(connectionString))
            {
                throw new ArgumentNullException("connectionString");
            }
            systemUpdateRepository = serviceProvider.GetRequiredService<ISystemUpdateRepository>();
            systemPackageManager = serviceProvider.GetRequiredService<ISystemPackageManager>();

            // SetApplicationName parses the string with SqlConnectionStringBuilder, so a malformed
            // connection string throws here before any cache is built.
            ConnectionString = SetApplicationName(connectionString);
            credentialManager = new CredentialManager(this, serviceProvider.GetRequiredService<ILapsCredentialManager>());

            tsysAsDomainsCache = new TsysAsDomainsCache(this);
            tsysAsOU = new TsysAsOUCache(this);
            tsysAdsiSchedule = new TsysAdsiScheduleCache(this);
            tsysAsServersCache = new TsysASServersCache(this);
            tsysAssetGroupScan = new TsysAssetGroupScanCache(this);
            tsysAssetTypeExclude = new TsysAssetTypeExcludeCache(this);
            tsysAsSites = new TsysAsSitesCache(this);
            tsysAsWorkgroups = new TsysAsWorkgroupsCache(this);
            htblEmailAccounts = new HtblEmailAccountsCache(this, DB.Instance);
            tsysCredentials = new TsysCredentialsCache(this);
            tsysIpScanRanges = new TsysIPScanRangesCache(this);
            tsysLogSchedule = new TsysLogScheduleCache(this);
            tsysMailConfig = new TsysMailConfigCache(this);
            tsysUserSchedule = new TsysUserScheduleCache(this);
            tsysDomainControllers = new TsysDomainControllersCache(this);
            tsysDomainExclude = new TsysDomainExcludeCache(this);
            tsysDoNotScan = new TsysDoNotScanCache(this);
            tsysIPExclude = new TsysIPExcludeCache(this);
            office365ScanningTargetCache = new Office365ScanningTargetCache(serviceProvider.GetRequiredService<IOffice365ScanningTargetRepository>(), dbContextFactory, this);
            office365V2ScanningTargetCache = new Office365V2ScanningTargetCache(serviceProvider.GetRequiredService<IOffice365V2ScanningTargetRepository>(), dbContextFactory, this);
            awsScanningRegions = new AwsScanningRegionCache(dbContextFactory, serviceProvider.GetRequiredService<IAwsScanningRegionRepository>(), this);
            azureScanningTargetCache = new AzureScanningTargetCache(dbContextFactory, serviceProvider.GetRequiredService<IAzureScanningTargetRepository>(), this);
            intuneScanningTargetCache = new IntuneScanningTargetCache(dbContextFactory, serviceProvider.GetRequiredService<IIntuneScanningTargetRepository>(), this);
            intuneV2ScanningTargetCache = new IntuneV2ScanningTargetCache(serviceProvider.GetRequiredService<IIntuneV2ScanningTargetRepository>(), dbContextFactory, this);

            // The Azure AD target cache exists only while this toggle is on. Every later use
            // checks the same toggle or goes through a null-conditional call.
            if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
            {
                azureAdScanningTargetCache = new AzureAdScanningTargetCache(serviceProvider.GetRequiredService<IAzureAdScanningTargetRepository>(), dbContextFactory, this);
            }
            performanceCounterTargetsCache = new PerformanceCounterTargetsCache(dbContextFactory, serviceProvider.GetRequiredService<IPerformanceCounterTargetRepository>());
            chromeOsScanningTargetCache = new ChromeOsScanningTargetCache(dbContextFactory, serviceProvider.GetRequiredService<IChromeOsScanningTargetRepository>(), this);
            sccmScanningTargetCache = new SccmScanningTargetCache(dbContextFactory, serviceProvider.GetRequiredService<ISccmScanningTargetRepository>(), this);
            vmwareWorkspaceOneUemScanningTargetCache = new VMwareWorkspaceOneUemScanningTargetCache(dbContextFactory, serviceProvider.GetRequiredService<IVMwareWorkspaceOneUemScanningTargetRepository>(), this);
            initialNetworkInterfacesCache = new InitialNetworkInterfacesCache(dbContextFactory, serviceProvider.GetRequiredService<ISystemInitialNetworkInterfaceRepository>(), this);
            remoteConfigurationCache = new RemoteConfigurationCache();
            // Assigned through the property setter rather than the field, because the field is not
            // readonly.
            CloudConfigurationCache = new CloudConfigurationCache();
            ldapConfigurationCache = new LdapConfigurationCache(dbContextFactory, serviceProvider.GetRequiredService<ILdapConfigurationRepository>(), this);
            assetStateCache = new AssetStateCache(dbContextFactory, serviceProvider.GetRequiredService<IAssetStateRepository>());
            systemPackageManager = serviceProvider.GetRequiredService<ISystemPackageManager>();
            packageStepConditionManager = serviceProvider.GetRequiredService<IPackageStepConditionManager>();

            // The cloud encryption cache exists only while this toggle is on.
            // AddCloudEncryptionMapping checks the same flag, so Refresh never touches a null
            // cache.
            if (FeatureTogglesProvider.IsCloudScanningCredentialEncryptionEnabled)
            {
                CloudEncryptionCache = new CloudEncryptionCache();
            }

            cleanupConfigurationCache = new CleanupConfigurationCache(dbContextFactory, serviceProvider.GetRequiredService<ICleanupConfigurationRepository>(), this);

            tsysWarrantyApiKeyCache = new TsysWarrantyApiKeyCache();
        }

        /// <summary>
        /// Used by StaticKeyEncryption whenever no credential encryption manager exists yet, for
        /// example while the first tsysconfig read is still pending.
        /// </summary>
        private static readonly PasswordEncoder defaultStaticKeyEncryption = new XTeaEncryption(0, true);
        public ICredentialManager CredentialManager => credentialManager;
        /// <summary>
        /// Falls back to the static default, so static-key decoding works even before
        /// SetupCredentialEncryptionManager has run.
        /// </summary>
        public PasswordEncoder StaticKeyEncryption => credentialEncryptionManager?.StaticKeyEncryption ?? defaultStaticKeyEncryption;
        /// <summary>
        /// Has no fallback: reading this before SetupCredentialEncryptionManager has run throws
        /// NullReferenceException. CredentialEncryptionHash below behaves the same way.
        /// </summary>
        public PasswordEncoder CredentialEncryption => credentialEncryptionManager.CredentialEncryption;
        public int? CredentialEncryptionHash => credentialEncryptionManager.CredentialEncryptionHash;
        public ICredentialEncryptionManager CredentialEncryptionManager => credentialEncryptionManager;

        /// <summary>
        /// Migrates stored secrets to the current credential encryption at startup. Each table's
        /// rows that lack a key hash are decoded with the static key, encoded again with
        /// CredentialEncryption, and stamped with CredentialEncryptionHash, so a later run selects
        /// only the rows that are still unconverted. Per-row failures in most loops are swallowed,
        /// which leaves that row's hash null so it is picked up again on the next start. Finally,
        /// secrets whose hash still differs from the current one are logged by name, and plain
        /// certificate thumbprints are encoded.
        /// </summary>
        public void InitCredentialEncryption(IDbConnection conn, IDB db)
        {
            // With exactly one row in tsysAsServers, file encryption is switched on. With zero
            // rows or with several, the existing UseFileEncryption setting is left as it is.
            if (Utilities.Utils.FixDbNullInt(db.ExecuteScalar(conn, "SELECT COUNT(1) FROM tsysAsServers")) == 1)
            {
                db.ExecuteNonQuery(conn, "Update tsysconfig set UseFileEncryption = 1");
            }

            // Must follow the update above, because the manager is built from the
            // UseFileEncryption value it reads from tsysconfig.
            SetupCredentialEncryptionManager(conn, db);
            // Marks credentials whose stored hash differs from the current one as having an
            // invalid key hash before the migration stamps the unconverted rows.
            InvalidateCredentialKeyHashes(conn, db, CredentialEncryptionHash);

            // A null hash means there is no credential encryption to migrate to. Every conversion
            // and report below is skipped, and the rows keep their static-key values.
            if (CredentialEncryptionHash == null)
            {
                return;
            }

            using (var dt = db.ExecuteDataset(conn, "SELECT * FROM tsyscredentials WHERE KeyHash IS NULL"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    try
                    {
                        var password = Utilities.Utils.FixDbNull<string>(dr["Password"]);
                        var password2 = Utilities.Utils.FixDbNull<string>(dr["Password2"]);
                        // A blank password is written back unchanged, but the row still receives
                        // the current KeyHash, so it is not selected again.
                        if (!string.IsNullOrWhiteSpace(password))
                        {
                            password = StaticKeyEncryption.DecodePassword(password);
                            password = CredentialEncryption.EncodePassword(password);
                        }
                        if (!string.IsNullOrWhiteSpace(password2))
                        {
                            password2 = StaticKeyEncryption.DecodePassword(password2);
                            password2 = CredentialEncryption.EncodePassword(password2);
                        }
                        int id = Utilities.Utils.FixDbNullInt(dr["CredID"]);

                        // The update writes both passwords and the hash together, so a row never
                        // ends up with a converted password under a stale hash.
                        db.ExecuteNonQuery(conn, "UPDATE tsyscredentials SET Password=@Password, Password2=@Password2, KeyHash=@KeyHash WHERE CredID=@CredID",
                                           db.NewDBParameter("@Password", password),
                                           db.NewDBParameter("@Password2", password2),
                                           db.NewDBParameter("@KeyHash", CredentialEncryptionHash),
                                           db.NewDBParameter("@CredID", id));
                    }
                    catch
                    {
                    }
                }
            }

            // Selects type-6 credentials whose SSHKey starts and ends with five dashes. The key
            // text is encoded directly, with no static-key decode first. This loop has no
            // try/catch, so an exception stops the rest of InitCredentialEncryption.
            using (var dt = db.ExecuteDataset(conn, "SELECT * FROM tsysCredentials WHERE Credtype = 6 AND SSHKey LIKE '-----%-----'"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var sshKey = Utilities.Utils.FixDbNull<string>(dr["SSHKey"]);
                    if (!string.IsNullOrWhiteSpace(sshKey))
                    {
                        sshKey = CredentialEncryption.EncodePassword(sshKey);
                    }
                    int id = Utilities.Utils.FixDbNullInt(dr["CredID"]);

                    db.ExecuteNonQuery(conn, "UPDATE tsyscredentials SET SSHKey=@SSHKey, KeyHash=@KeyHash WHERE CredID=@CredID",
                                       db.NewDBParameter("@SSHKey", sshKey),
                                       db.NewDBParameter("@KeyHash", CredentialEncryptionHash),
                                       db.NewDBParameter("@CredID", id));
                }
            }

            // IP location rows are matched on their StartIP and EndIP pair, because no single id
            // column is selected.
            using (var dt = db.ExecuteDataset(conn, "SELECT * FROM tsysIPLocations WHERE ShareKeyHash IS NULL AND SharePassword IS NOT NULL"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    try
                    {
                        var share = Utilities.Utils.FixDbNull<string>(dr["SharePassword"]);
                        if (!string.IsNullOrEmpty(share))
                        {
                            share = StaticKeyEncryption.DecodePassword(share);
                            share = CredentialEncryption.EncodePassword(share);
                            var startIp = Utilities.Utils.FixDbNull<decimal>(dr["StartIP"]);
                            var endIp = Utilities.Utils.FixDbNull<decimal>(dr["EndIP"]);

                            db.ExecuteNonQuery(conn, "UPDATE tsysIPLocations SET SharePassword=@SharePassword, ShareKeyHash=@ShareKeyHash WHERE StartIP=@StartIP AND EndIP=@EndIP",
                                               db.NewDBParameter("@SharePassword", share),
                                               db.NewDBParameter("@ShareKeyHash", CredentialEncryptionHash),
                                               db.NewDBParameter("@StartIP", startIp),
                                               db.NewDBParameter("@EndIP", endIp));
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // The tsysConfig row is identified by its Config column. Only a non-empty default
            // share password is converted and stamped.
            using (var dt = db.ExecuteDataset(conn, "SELECT Config, DefaultSharePassword FROM tsysConfig WHERE DefaultShareKeyHash IS NULL AND DefaultSharePassword IS NOT NULL"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    try
                    {
                        var pass = Utilities.Utils.FixDbNull<string>(dr["DefaultSharePassword"]);
                        if (!string.IsNullOrEmpty(pass))
                        {
                            pass = StaticKeyEncryption.DecodePassword(pass);
                            pass = CredentialEncryption.EncodePassword(pass);
                            var config = Utilities.Utils.FixDbNull<string>(dr["Config"]);
                            db.ExecuteNonQuery(conn, "UPDATE tsysConfig SET DefaultSharePassword=@DefaultSharePassword, DefaultShareKeyHash=@DefaultShareKeyHash WHERE Config=@Config",
                                               db.NewDBParameter("@DefaultSharePassword", pass),
                                               db.NewDBParameter("@DefaultShareKeyHash", CredentialEncryptionHash),
                                               db.NewDBParameter("@Config", config));
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // Converts the outgoing mail password and writes the current hash to the
            // PasswordKeyHash column, which the incoming-password query below also uses.
            using (var dt = db.ExecuteDataset(conn, "SELECT accountid, passwordoutgoing FROM htblemailaccounts WHERE PasswordKeyHash IS NULL AND passwordoutgoing IS NOT NULL"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    try
                    {
                        var pass = Utilities.Utils.FixDbNull<string>(dr["passwordoutgoing"]);
                        if (!string.IsNullOrEmpty(pass))
                        {
                            pass = StaticKeyEncryption.DecodePassword(pass);
                            pass = CredentialEncryption.EncodePassword(pass);
                            int id = Utilities.Utils.FixDbNullInt(dr["accountid"]);
                            db.ExecuteNonQuery(conn, "UPDATE htblemailaccounts SET passwordoutgoing=@passwordoutgoing, PasswordKeyHash=@PasswordKeyHash WHERE accountid=@accountid",
                                               db.NewDBParameter("@passwordoutgoing", pass),
                                               db.NewDBParameter("@PasswordKeyHash", CredentialEncryptionHash),
                                               db.NewDBParameter("@accountid", id));
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // Performs the same decode and re-encode for the incoming mail password, selecting
            // rows whose shared PasswordKeyHash is still null.
            using (var dt = db.ExecuteDataset(conn, "SELECT accountid, passwordincoming FROM htblemailaccounts WHERE PasswordKeyHash IS NULL AND passwordincoming IS NOT NULL"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    try
                    {
                        var pass = Utilities.Utils.FixDbNull<string>(dr["passwordincoming"]);
                        if (!string.IsNullOrEmpty(pass))
                        {
                            pass = StaticKeyEncryption.DecodePassword(pass);
                            pass = CredentialEncryption.EncodePassword(pass);
                            int id = Utilities.Utils.FixDbNullInt(dr["accountid"]);
                            db.ExecuteNonQuery(conn, "UPDATE htblemailaccounts SET passwordincoming=@passwordincoming, PasswordKeyHash=@PasswordKeyHash WHERE accountid=@accountid",
                                               db.NewDBParameter("@passwordincoming", pass),
                                               db.NewDBParameter("@PasswordKeyHash", CredentialEncryptionHash),
                                               db.NewDBParameter("@accountid", id));
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // The mail-alert SMTP passwords and the proxy passwords below are converted without a
            // try/catch, so one failing row raises an exception out of this method.
            using (var dt = db.ExecuteDataset(conn, "SELECT ConfigID, SMTPPassword FROM tsysMailConfig WHERE SMTPPasswordKeyHash IS NULL AND SMTPPassword IS NOT NULL"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var pass = Utilities.Utils.FixDbNull<string>(dr["SMTPPassword"]);
                    if (!string.IsNullOrEmpty(pass))
                    {
                        pass = StaticKeyEncryption.DecodePassword(pass);
                        pass = CredentialEncryption.EncodePassword(pass);
                        var id = Utilities.Utils.FixDbNullInt(dr["ConfigID"]);
                        db.ExecuteNonQuery(conn, "UPDATE tsysMailConfig SET SMTPPassword=@SMTPPassword, SMTPPasswordKeyHash=@SMTPPasswordKeyHash WHERE ConfigID=@ConfigID",
                                           db.NewDBParameter("@SMTPPassword", pass),
                                           db.NewDBParameter("@SMTPPasswordKeyHash", CredentialEncryptionHash),
                                           db.NewDBParameter("@ConfigID", id));
                    }
                }
            }

            // Converts proxy passwords for every server row, keyed by ServerName, not only for
            // this server.
            using (var dt = db.ExecuteDataset(conn, "SELECT ServerName, ProxyPassword FROM tsysASServers WHERE ProxyPasswordKeyHash IS NULL AND ProxyPassword IS NOT NULL"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    var pass = Utilities.Utils.FixDbNull<string>(dr["ProxyPassword"]);
                    if (!string.IsNullOrEmpty(pass))
                    {
                        pass = StaticKeyEncryption.DecodePassword(pass);
                        pass = CredentialEncryption.EncodePassword(pass);
                        var server = Utilities.Utils.FixDbNull<string>(dr["ServerName"]);
                        db.ExecuteNonQuery(conn, "UPDATE tsysASServers SET ProxyPassword=@ProxyPassword, ProxyPasswordKeyHash=@ProxyPasswordKeyHash WHERE ServerName=@ServerName",
                                           db.NewDBParameter("@ProxyPassword", pass),
                                           db.NewDBParameter("@ProxyPasswordKeyHash", CredentialEncryptionHash),
                                           db.NewDBParameter("@ServerName", server));
                    }
                }
            }

            // Builds a single list of every stored secret, labelled by its source, and keeps the
            // non-empty ones whose hash differs from the current one. In SQL a NULL hash never
            // satisfies <>, so rows still waiting for conversion are not listed. The proxy entry
            // is limited to this server's row.
            using (var dt = db.ExecuteDataset(conn,
                                              @"SELECT Name FROM (
                                                SELECT CASE Credtype WHEN 1 THEN 'Windows' WHEN 2 THEN 'SNMP' WHEN 3 THEN 'SSH' WHEN 4 THEN 'VMWare' WHEN 5 THEN 'SSNMPv3' ELSE 'Other' END + ' scanning: ' + Credname Name, Password, KeyHash from tsysCredentials
                                                UNION
                                                SELECT 'IP location share: '+ IPLocation Name, SharePassword, ShareKeyHash from tsysIPLocations
                                                UNION
                                                SELECT 'Default share' Name, DefaultSharePassword, DefaultShareKeyHash from tsysConfig
                                                UNION
                                                SELECT 'Email account incoming: '+ address Name, passwordincoming, PasswordKeyHash from htblemailaccounts
                                                UNION
                                                SELECT 'Email account outgoing: '+ address Name, passwordoutgoing, PasswordKeyHash from htblemailaccounts
                                                UNION
                                                SELECT 'Email alerts: '+ SMTPFrom Name, SMTPPassword, SMTPPasswordKeyHash from tsysMailConfig
                                                UNION
                                                SELECT 'Proxy: '+ proxyName Name, proxyPassword, ProxyPasswordKeyHash from tsysASServers where Servername = @s
                                               ) a WHERE Coalesce(Password, '') <> '' AND keyhash <> @h",
                                              db.NewDBParameter("@h", CredentialEncryptionHash), db.NewDBParameter("@s", ServiceStart.ScanConfig.ThisServer)))
            {
                // Each remaining name is only logged. These secrets cannot be read with the
                // current key and stay as they are.
                foreach (DataRow dr in dt.Rows.Cast<DataRow>())
                {
                    var name = Utilities.Utils.FixDbNull<string>(dr["Name"]);
                    Logger.Info("Cannot decrypt credential: " + name);
                }
            }

            // Encodes type-18 thumbprints that are exactly 40 characters long. A failure is logged
            // with the credential's name and the loop continues with the next row.
            using (var dt = db.ExecuteDataset(conn, @"SELECT CredID, Credname, CertificateThumbprint FROM tsysCredentials 
                                                             Where Credtype = 18 
                                                             AND CertificateThumbprint IS NOT NULL
                                                             AND LEN(CertificateThumbprint) = 40"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    try
                    {
                        db.ExecuteDataset(conn, @"UPDATE tsysCredentials SET CertificateThumbprint=@CertificateThumbprint WHERE CredID=@CredID",
                                          db.NewDBParameter("@CertificateThumbprint", CredentialEncryption.EncodePassword(dr["CertificateThumbprint"].ToString())),
                                          db.NewDBParameter("@CredID", dr["CredID"]));
                    }
                    catch
                    {
                        Logger.Info($"Service was not able to encrypt the thumbprint for credential with name {dr["Credname"]}, please remove and recreate this credential");
                    }
                }
            }
        }

        /// <summary>
        /// Reads UseFileEncryption and EncryptionVersion from the first tsysconfig row and builds a
        /// new CredentialEncryptionManager when the version changed or no manager exists yet. For
        /// example, with version 2 cached and 3 in the database, the manager is rebuilt and this
        /// server's EncryptionKeyHash is updated. An empty tsysconfig table makes Rows[0] throw.
        /// </summary>
        public void SetupCredentialEncryptionManager(IDbConnection conn, IDB db)
        {
            var encInfo = db.ExecuteDataset(conn, "SELECT UseFileEncryption, EncryptionVersion FROM tsysconfig");
            bool useFileEncryption = Utilities.Utils.FixDbNull<bool>(encInfo.Rows[0]["UseFileEncryption"]);
            int encryptionVersion = Utilities.Utils.FixDbNull<int>(encInfo.Rows[0]["EncryptionVersion"]);
            // A change to UseFileEncryption alone, with the same version, does not rebuild the
            // manager.
            if (this.encryptionVersion != encryptionVersion || credentialEncryptionManager == null)
            {
                credentialEncryptionManager = new CredentialEncryptionManager(useFileEncryption, encryptionVersion);
                this.encryptionVersion = encryptionVersion;

                Logger.Info($"Using encryption version {encryptionVersion}");
                // Takes the server name from the global ServiceStart.ScanConfig instance and
                // writes the new manager's CredentialEncryptionHash into this server's
                // tsysASServers row.
                db.ExecuteNonQuery(conn,
                                   "UPDATE tsysASServers SET EncryptionKeyHash=@EncryptionKeyHash WHERE Servername=@Servername",
                                   db.NewDBParameter("@Servername", ServiceStart.ScanConfig.ThisServer), db.NewDBParameter("@EncryptionKeyHash", CredentialEncryptionHash));
            }
        }

        /// <summary>
        /// Casts the text columns to NVARCHAR(MAX) so that NULLIF can compare them with an empty
        /// string. Rows whose secret columns are all null or empty keep their KeyHashValid value.
        /// InitCredentialEncryption calls this after the manager setup and before rows are
        /// re-stamped.
        /// </summary>
        internal void InvalidateCredentialKeyHashes(IDbConnection connection, IDB db, int? keyHash)
        {
            // Invalidate hashes that do have a value
            db.ExecuteNonQuery(connection, @"UPDATE tsysCredentials SET KeyHashValid = 0 WHERE 
                            (NULLIF(Password, '') IS NOT NULL 
                             OR NULLIF(Password2, '') IS NOT NULL
                             OR NULLIF(CAST(SSHKey AS NVARCHAR(MAX)), '') IS NOT NULL
                             OR NULLIF(CAST(ApiKey AS NVARCHAR(MAX)), '') IS NOT NULL
                             OR NULLIF(CAST(JsonKey AS NVARCHAR(MAX)), '') IS NOT NULL)
                            AND KeyHash <> @KeyHash", db.NewDBParameter("@KeyHash", keyHash));
        }
        /// <summary>
        /// Holds the string after SetApplicationName in the constructor has rewritten it. A value
        /// assigned later through the setter is stored as it is.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return connectionString;
            }
            set
            {
                connectionString = value;
            }
        }

        /// <summary>
        /// Runs the startup database steps in a fixed order. An exception from any step before
        /// UpdateSystemPackageStepConditions reaches the caller and skips the remaining steps,
        /// while that final step's errors are only logged. ResetPackageExecutions swallows its own
        /// errors, so it never stops the sequence.
        /// </summary>
        public void InitDatabase(IDbConnection conn, IDB db)
        {
            UpdateTsysConfiguration(conn, db);
            EnsureTsysUpdateRow(conn, db);
            RemoveOldCurrentScans(conn, db);
            ResetPackageExecutions(conn, db);
            InsertMissingDefaultGroups(conn, db);
            InsertMissingAssetCustom(conn, db);
            DeleteEmptyOUUsers(conn, db);
            AddMissingServerColumns(conn, db);
            try
            {
                UpdateSystemPackageStepConditions(conn);
            }
            catch (Exception ex)
            {
                Logger.Error("Error during database update of the Deployment - Upgrade Miletra", ex);
            }
        }

        /// <summary>
        /// On a new install, HandleNewInstall writes the initial settings. Otherwise, an empty
        /// actionpath or DefaultPackageShare is filled with a value derived from ThisServer. The
        /// asset state is then synced with the registry, and the tsysconfig update date is touched
        /// only when one of these steps changed something.
        /// </summary>
        private void UpdateTsysConfiguration(IDbConnection connection, IDB db)
        {
            Logger.LogSection(LogSection.Database, LogLevel.Info, "Updating tsysconfig...");
            bool dirty = false;

            using (var dt = SqlRepository.GetTsysConfigData(db, connection))
            {
                // Reads the new-install flag from the global ServiceStart.ScanConfig instance
                // rather than from this object.
                if (ServiceStart.ScanConfig.IsNewInstall)
                {
                    HandleNewInstall(connection, db, ref dirty);
                }
                else
                {
                    try
                    {
                        // Null and empty both count as missing. An empty result table makes
                        // Rows[0] throw, which the catch below logs instead of failing startup.
                        if (dt.Rows[0]["actionpath"] == DBNull.Value || dt.Rows[0]["actionpath"].ToString() == "")
                        {
                            SqlRepository.UpdateActionPath(db, connection, ThisServer);
                            dirty = true;
                        }
                        if (dt.Rows[0]["DefaultPackageShare"] == DBNull.Value || dt.Rows[0]["DefaultPackageShare"].ToString() == "")
                        {
                            SqlRepository.UpdateDefaultPackageShare(db, connection, ThisServer);
                            dirty = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Info(ex, "Error during update tsysconfig");
                    }
                }
            }

            // Runs whichever branch was taken and whatever error was caught above, so the registry
            // and database asset states are always reconciled.
            var tsysConfigAssetStateUpdated = SyncAssetState(connection, db);

            if (dirty || tsysConfigAssetStateUpdated)
            {
                SqlRepository.UpdateTsysConfigUpdateDate(db, connection);
            }
        }

        /// <summary>
        /// On a smart install, a license file next to the executing assembly is imported and then
        /// deleted, so the import happens only once. If no license was imported, whether because it
        /// is not a smart install, the file is missing or the import failed, the plain
        /// UpdateTsysConfig call runs instead. Because the caller passes false, updated is always
        /// true when this returns.
        /// </summary>
        private void HandleNewInstall(IDbConnection connection, IDB db, ref bool updated)
        {
            Logger.LogSection(LogSection.Database, LogLevel.Info, "New install detected");
            if (registryManager.IsSmartInstall())
            {
                try
                {
                    var strLicensePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\PrineMex.License.txt";
                    Logger.LogSection(LogSection.Database, LogLevel.Info, "Getting license file " + strLicensePath);
                    if (File.Exists(strLicensePath))
                    {
                        var license = File.ReadAllText(strLicensePath);
                        SqlRepository.UpdateServiceOnlyTsysConfig(db, connection, ThisServer, 1500, license);
                        // The file is deleted only after the database update succeeds. If the
                        // update throws, the file stays in place for the next new-install run.
                        File.Delete(strLicensePath);
                        updated = true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Info(ex, "Error during import license");
                }
            }

            if (!updated)
            {
                SqlRepository.UpdateTsysConfig(db, connection, ThisServer, 1500);
                updated = true;
            }
        }

        /// <summary>
        /// Refresh gives up when tsysupdate has no rows, so this inserts the row when it is
        /// missing.
        /// </summary>
        private void EnsureTsysUpdateRow(IDbConnection connection, IDB db)
        {
            using (DataTable dt = SqlRepository.GetTsysUpdateData(db, connection))
            {
                if (dt.Rows.Count == 0)
                {
                    SqlRepository.InsertTsysUpdate(db, connection);
                }
            }
        }

        private void InsertMissingDefaultGroups(IDbConnection connection, IDB db)
        {
            SqlRepository.InsertMissingDefaultGroups(db, connection);
        }

        private void InsertMissingAssetCustom(IDbConnection connection, IDB db)
        {
            SqlRepository.InsertMissingTblAssetCustom(db, connection);
        }

        private void DeleteEmptyOUUsers(IDbConnection connection, IDB db)
        {
            SqlRepository.DeleteEmptyOUUsers(db, connection);
        }

        /// <summary>
        /// Clears current-scan entries for ThisServer, so ThisServer must already be set when
        /// InitDatabase runs.
        /// </summary>
        private void RemoveOldCurrentScans(IDbConnection connection, IDB db)
        {
            SqlRepository.RemoveOldCurrentScans(db, connection, ThisServer);
        }

        /// <summary>
        /// Only when this server has a row in tsysAsServers: an execution is inserted for each of
        /// its package schedules, and then each of its execution ids is updated. Old executions are
        /// deleted in every case. Any exception is swallowed so that startup continues.
        /// </summary>
        private void ResetPackageExecutions(IDbConnection connection, IDB db)
        {
            try
            {
                using (DataTable dataTable = SqlRepository.GetTsysAsServer(db, connection, ThisServer))
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        using (DataTable packageScheduleIds = SqlRepository.GetPackageScheduleIds(db, connection, ThisServer))
                        {
                            foreach (DataRow dataRow in packageScheduleIds.Rows)
                            {
                                SqlRepository.InsertPackageExecutionForPackageSchedule(db, connection, Utilities.Utils.FixDbNullInt(dataRow["PackageScheduleID"]), ThisServer);
                            }
                        }
                        using (DataTable dataTableExecId = SqlRepository.GetPackageExecutionIds(db, connection, ThisServer))
                        {
                            foreach (DataRow dataRow2 in dataTableExecId.Rows)
                            {
                                SqlRepository.UpdatePackageExecution(db, connection, Utilities.Utils.FixDbNullInt(dataRow2["ExecutionID"]), ThisServer);
                            }
                        }
                    }
                }
                SqlRepository.DeleteOldPackageExecutions(db, connection);
            }
            catch
            {
            }
        }

        /// <summary>
        /// A null result from the probe means the column is absent. Only then are the missing
        /// tsysASServers columns added, which keeps the step repeatable.
        /// </summary>
        private void AddMissingServerColumns(IDbConnection connection, IDB db)
        {
            if (SqlRepository.GetSadduserColumn(db, connection) == null)
            {
                SqlRepository.AddMissingTSysASServersDisabledADColumns(db, connection);
            }
        }

        /// <summary>
        /// Derives the installation mode. With no cloud configuration rows the mode becomes OnPrem.
        /// When an uninstall registry key exists, it becomes Active unless the mode is
        /// OfflineAndLocalOnly with admin login disabled, in which case it stays unchanged. With no
        /// key it becomes ScanningClient. Only an actual change is written, logged and followed by
        /// a TsysConfig reload. Errors are logged and the mode is left as it was.
        /// </summary>
        internal void UpdateInstallationMode(IDbConnection connection, IDB db)
        {
            try
            {
                var installationMode = SqlRepository.GetInstallationMode(db, connection);
                var newInstallationMode = installationMode;

                if (SqlRepository.GetCloudConfigurationCount(db, connection) == 0)
                {
                    // For example, zero cloud configuration rows give OnPrem, whatever the
                    // registry contains.
                    newInstallationMode = InstallationMode.OnPrem;
                }
                else if (AnyRegistryKeyExists(new List<string> { "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\Miletra_is1", "SOFTWARE\\WOW6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\Miletra_is1" }))
                {
                    // Has ls installed as a service, check if installed with admin
                    if (installationMode != InstallationMode.OfflineAndLocalOnly || SqlRepository.IsAdminLoginEnabled(db, connection))
                    {
                        // Has ls installed as service and with admin, switch to active or set to active if inactive
                        newInstallationMode = InstallationMode.Active;
                    }
                }
                else
                {
                    newInstallationMode = InstallationMode.ScanningClient;
                }

                if (newInstallationMode != installationMode)
                {
                    SqlRepository.UpdateInstallationMode(db, connection, newInstallationMode);

                    // Unsupported is treated as having no previous mode, so the log line reports a
                    // set rather than a change.
                    if (installationMode != InstallationMode.Unsupported)
                    {
                        Logger.Info("Changed installation mode from " + installationMode.GetDescription() + " to " + newInstallationMode.GetDescription());
                    }
                    else
                    {
                        Logger.Info("Set installation mode to " + newInstallationMode.GetDescription());
                    }

                    // Reloads the global instance's TsysConfig so that the new mode takes effect
                    // without waiting for the next refresh.
                    ServiceStart.ScanConfig.TsysConfig.Update(connection);
                }
            }
            catch (Exception ex)
            {
                Logger.Info(ex, "Error setting InstallationMode.");
            }
        }

        /// <summary>
        /// Opens each path read-only under HKEY_LOCAL_MACHINE and returns true at the first path
        /// that exists. An empty list returns false. The caller passes both the native path and the
        /// WOW6432Node path so that either registry view is covered.
        /// </summary>
        private static bool AnyRegistryKeyExists(List<string> registryPaths)
        {
            foreach (var regPath in registryPaths)
            {
                using (var regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regPath, false))
                {
                    if (regkey != null)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reconciles the asset state between the registry and tsysconfig. If the registry value is
        /// empty, nothing happens. If the database value is null or empty, the registry value is
        /// written into the database and true is returned. If the two differ ignoring case, the
        /// database value overwrites the registry and false is returned. For example, registry
        /// "Active" and database "active" count as equal and nothing is written.
        /// </summary>
        private bool SyncAssetState(IDbConnection connection, IDB db)
        {
            bool updated = false;

            string assetStateFromRegistry = registryManager.GetAssetStateFromRegistry();
            if (string.IsNullOrEmpty(assetStateFromRegistry))
            {
                return updated;
            }

            using (DataTable dt = db.ExecuteDataset(connection, "select assetstate from tsysconfig"))
            {
                if (dt.Rows.Count == 0)
                {
                    return updated;
                }

                var configAssetStateFromDb = dt.Rows[0]["assetstate"];
                if ((configAssetStateFromDb == DBNull.Value) || (configAssetStateFromDb.ToString() == string.Empty))
                {
                    db.ExecuteNonQuery("update tsysconfig set assetstate = @assetstate where assetstate is null or assetstate = ''", db.NewDBParameter("@assetstate", assetStateFromRegistry));
                    updated = true;
                }
                else if (!string.Equals(configAssetStateFromDb.ToString(), assetStateFromRegistry, StringComparison.InvariantCultureIgnoreCase))
                {
                    registryManager.WriteAssetStateToRegistry(configAssetStateFromDb.ToString());
                }
            }

            return updated;
        }

        /// <summary>
        /// Loads system package -18 and refreshes its step conditions only when its Changedby field
        /// matches "Miletra" ignoring case. A missing package is logged and skipped, and an empty
        /// list of outdated conditions causes no update.
        /// </summary>
        internal void UpdateSystemPackageStepConditions(IDbConnection connection)
        {
            using (var context = new DatabaseContext(connection))
            {
                var systemPackage = systemPackageManager.GetSystemPackage(-18, context);
                if (systemPackage == null)
                {
                    Logger.LogSection(LogSection.Database, LogLevel.Info, $"The deployment package with ID '{-18}' is not found.");
                    return;
                }

                if (!Utilities.Strings.StringExtensions.CaseInsensitiveEquals(systemPackage.Changedby, "Miletra"))
                {
                    return;
                }

                var packageStepConditions = GetOutdatedPackageStepConditions(context);

                if (packageStepConditions.Count > 0)
                {
                    packageStepConditionManager.UpdatePackageStepConditions(packageStepConditions, context);
                }
            }
        }

        private List<PackageStepCondition> GetOutdatedPackageStepConditions(IDbContext context)
        {
            var result = new List<PackageStepCondition>();

            AddOutdatedPackageStepCondition(-25, context, result);
            AddOutdatedPackageStepCondition(-23, context, result);

            return result;
        }

        /// <summary>
        /// Adds the condition when MyStrings.CompareVersions(ServiceVersion, stored value) returns
        /// a positive number. The condition's Value is then overwritten with ServiceVersion and
        /// queued for a single batched update. A result of zero or less leaves the condition alone,
        /// and a missing condition id is only logged.
        /// </summary>
        private void AddOutdatedPackageStepCondition(int conditionId, IDbContext context, List<PackageStepCondition> result)
        {
            var packageStepCondition = packageStepConditionManager.GetPackageStepCondition(conditionId, context);
            if (packageStepCondition == null)
            {
                Logger.LogSection(LogSection.Database, LogLevel.Info, $"The deployment package condition step with ID '{conditionId}' is not found.");
                return;
            }

            if (MyStrings.CompareVersions(ServiceVersion, packageStepCondition.Value) > 0)
            {
                packageStepCondition.Value = ServiceVersion;
                result.Add(packageStepCondition);
            }
        }

        /// <summary>
        /// Thread safe package deployment queues.
        /// </summary>
        public PackageDeploymentQueues PackageDeploymentQueues => packageDeploymentQueues;

        /// <summary>
        /// &lt;DateTime, PackageID&gt; pairs that are planned for deployment.
        /// 
        /// Thread safe (optimize: RW lock)
        /// </summary>
        public List<KeyValuePair<long, DeploymentPackage>> DeployerWaitQueue
        {
            get
            {
                lock (deployerWaitQueueLock)
                {
                    return deployerWaitQueue;
                }
            }
            // Replacing the list swaps the reference under the same lock. Threads that already
            // fetched the old list keep working on it.
            set
            {
                lock (deployerWaitQueueLock)
                {
                    deployerWaitQueue = value;
                }
            }
        }

        /// <summary>
        /// Package list with deployment packages that are processed at
        /// the scheduled interval.
        /// 
        /// Thread safe (optimize: RW lock)
        /// </summary>
        public List<DeploymentPackage> PackageScheduleList
        {
            get
            {
                lock (packageScheduleListLock)
                {
                    return packageScheduleList;
                }
            }
            set
            {
                lock (packageScheduleListLock)
                {
                    packageScheduleList = value;
                }
            }
        }

        /// <summary>
        /// Package list with deployment packages after a scan.
        /// 
        /// Thread safe (optimize: RW lock).
        /// </summary>
        public List<DeploymentPackage> PackageProcessList
        {
            get
            {
                lock (packageProcessListLock)
                {
                    return packageProcessList;
                }
            }
            set
            {
                lock (packageProcessListLock)
                {
                    packageProcessList = value;
                }
            }
        }

        /// <summary>
        /// List of deployment packages that are to be deployed at a specified interval.
        /// 
        /// Thread safe.
        /// </summary>
        public List<DeploymentPackage> DeploymentScheduleList
        {
            get
            {
                lock (deploymentScheduleListLock)
                {
                    return deploymentScheduleList;
                }
            }
            // Always throws, so the static list can be changed only through its contents, never
            // replaced. The same holds for the other static queue properties below.
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// List of deployment packages that are deployed after a scan.
        /// 
        /// Thread safe.
        /// </summary>
        public List<DeploymentPackage> DeploymentAfterScanList
        {
            get
            {
                lock (deploymentAfterScanListLock)
                {
                    return deploymentAfterScanList;
                }
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// List of deployment packages that are to be deployed as soon as possible.
        /// 
        /// Thread safe.
        /// </summary>
        public List<DeploymentPackage> DeploymentRunNowList
        {
            get
            {
                lock (deploymentRunNowListLock)
                {
                    return deploymentRunNowList;
                }
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Priority queue that gives asset ids in order of the timestamp in which
        /// they have been added to the queue.
        /// Added asset ids are only added once (that is, only the first timestamp counts).
        /// Use PackageDeploymentQueues.AddContribution(assetId, contribution) to monitor access to this heap.
        /// 
        /// Thread safe.
        /// </summary>
        public IHeap<long, DeploymentPackage> DeploymentProcessPriorityQueue
        {
            get
            {
                lock (deploymentProcessPriorityQueueLock)
                {
                    return deploymentProcessPriorityQueue;
                }
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Queue with scanning server names that specifies the Service instances for which a
        /// After Scan Queue will return an asset id when another Service instance scans
        /// the asset.
        /// 
        /// Thread safe.
        /// </summary>
        public ConcurrentQueue<string> AfterScanDeployQueue
        {
            // The lock covers only the field read. Enqueue and dequeue calls rely on
            // ConcurrentQueue's own thread safety.
            get
            {
                lock (afterScanDeployQueueLock)
                {
                    return afterScanDeployQueue;
                }
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Fully thread save foreach deployment package. Sets the succesful dateTime.
        /// 
        /// Thread safe.
        /// </summary>
        public DateTime LastDeployment
        {
            get
            {
                lock (lastDeploymentLock)
                {
                    return lastDeployment;
                }
            }
            // ResetDeploymentSchedule sets this to the tsysupdate DeploymentPackageSchedules value
            // after the schedules have been rebuilt.
            set
            {
                lock (lastDeploymentLock)
                {
                    lastDeployment = value;
                }
            }
        }

        /// <summary>
        /// Fully thread save foreach deployment package. Sets the succesful dateTime.
        /// </summary>
        public DateTime LastRelayRequestExecution
        {
            get
            {
                lock (lastRelayRequestExecutionLock)
                {
                    return lastRelayRequestExecution;
                }
            }
            // ValidateRelayRequests sets this to the LsAgentConfiguration value after a successful
            // validation pass.
            set
            {
                lock (lastRelayRequestExecutionLock)
                {
                    lastRelayRequestExecution = value;
                }
            }
        }

        /// <summary>
        /// Taken with C# lock statements around lastScannedEvents, which maps asset ids to the
        /// newest event TimeGenerated seen.
        /// </summary>
        private readonly ReaderWriterLockSlim lastScannedEventsLock = new ReaderWriterLockSlim();
        private readonly Dictionary<int, DateTime> lastScannedEvents = new Dictionary<int, DateTime>();

        /// <summary>
        /// Fully thread save
        /// </summary>
        /// <param name="assetId"></param>
        /// <param name="lastEvent"></param>
        public void SetLastScannedEvent(int assetId, DateTime lastEvent)
        {
            lock (lastScannedEventsLock)
            {
                if (!lastScannedEvents.ContainsKey(assetId) || lastScannedEvents[assetId] < lastEvent)
                {
                    lastScannedEvents[assetId] = lastEvent;
                }
            }
        }

        /// <summary>
        /// Thread save
        /// </summary>
        /// <param name="assetId"></param>
        /// <returns></returns>
        public DateTime? GetLastScannedEvent(int assetId, IDbConnection conn, IDB db)
        {
            lock (lastScannedEventsLock)
            {
                if (lastScannedEvents.ContainsKey(assetId))
                {
                    return lastScannedEvents[assetId];
                }

                DateTime? dt = Utilities.Utils.FixDbNullNullableDateTime(db.ExecuteScalar(conn, "SELECT MAX(TimeGenerated) FROM tblNtlog WHERE AssetID=@id", db.NewDBParameter("@id", assetId)));
                
                if (dt != null && dt.Value != DateTime.MinValue)
                {
                    lastScannedEvents[assetId] = dt.Value;
                    return dt;
                }
            }
            return null;
        }

        /// <summary>
        /// Init system - only on startup and market remover
        /// </summary>
        /// <param name="conn"></param>
        public void InitLastScannedEvents(IDbConnection conn, IDB db)
        {
            using (DataTable dt = db.ExecuteDataset(conn, "SELECT ntl.AssetID, MAX(ntl.TimeGenerated) TimeGenerated FROM tblNtlog ntl INNER JOIN tblAssets a ON ntl.AssetID=a.AssetID WHERE a.Scanserver=@s GROUP BY ntl.AssetID", db.NewDBParameter("@s", ThisServer)))
            {
                lock (lastScannedEventsLock)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        int assetId = Utilities.Utils.FixDbNullInt(dr["AssetID"]);
                        lastScannedEvents[assetId] = ToDateTime(dr["TimeGenerated"]);
                    }
                }
            }
        }

        /// <summary>
        /// Guards lastScannedUptimes through lock statements in the same way as the event map
        /// above.
        /// </summary>
        private readonly ReaderWriterLockSlim lastScannedUptimesLock = new ReaderWriterLockSlim();
        private readonly Dictionary<int, DateTime> lastScannedUptimes = new Dictionary<int, DateTime>();

        /// <summary>
        /// Thread save
        /// </summary>
        /// <param name="assetId"></param>
        public void SetLastScannedUptime(int assetId, DateTime lastEvent)
        {
            lock (lastScannedUptimesLock)
            {
                if (!lastScannedUptimes.ContainsKey(assetId) || lastScannedUptimes[assetId] < lastEvent)
                {
                    lastScannedUptimes[assetId] = lastEvent;
                }
            }
        }

        /// <summary>
        /// Thread save
        /// </summary>
        /// <param name="assetId"></param>
        /// <returns></returns>
        public DateTime? GetLastScannedUptime(int assetId, IDbConnection conn, IDB db)
        {
            lock (lastScannedUptimesLock)
            {
                if (lastScannedUptimes.ContainsKey(assetId))
                {
                    return lastScannedUptimes[assetId];
                }

                DateTime? dt = Utilities.Utils.FixDbNullNullableDateTime(db.ExecuteScalar(conn, "SELECT MAX(EventTime) FROM tblUptime WHERE AssetID=@id", db.NewDBParameter("@id", assetId)));
                if (dt != null)
                {
                    lastScannedUptimes[assetId] = dt.Value;
                    return dt;
                }
            }
            return null;
        }

        /// <summary>
        /// Init system - only on startup and market remover
        /// </summary>
        /// <param name="conn"></param>
        public void InitLastScannedUptimes(IDbConnection conn, IDB db)
        {
            using (DataTable dt = db.ExecuteDataset(conn, "SELECT ut.AssetID, MAX(ut.EventTime) EventTime FROM tblUptime ut INNER JOIN tblAssets a ON ut.AssetID=A.AssetID WHERE a.Scanserver=@s GROUP BY ut.AssetID", db.NewDBParameter("@s", ThisServer)))
            {
                lock (lastScannedUptimesLock)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        int assetId = Utilities.Utils.FixDbNullInt(dr["AssetID"]);
                        lastScannedUptimes[assetId] = ToDateTime(dr["EventTime"]);
                    }
                }
            }
        }

        /// <summary>
        /// Null and DBNull give MinValue. A string is parsed with Convert.ToDateTime under the
        /// current culture, and any other value goes through FixDbNullDateTime.
        /// </summary>
        private static DateTime ToDateTime(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return DateTime.MinValue;
            }

            string text = value as string;
            if (text != null)
            {
                return Convert.ToDateTime(text);
            }

            return Utilities.Utils.FixDbNullDateTime(value);
        }

        /// <summary>
        /// Assigned from outside, usually with the result of BuildLicenseCache. Refresh and
        /// ValidateRelayRequests read it without a null check, while HasExceededAssetLimit
        /// tolerates null.
        /// </summary>
        public ILicenseCache LicenseCache
        {
            get
            {
                return licenseCache;
            }
            set
            {
                licenseCache = value;
            }
        }

        /// <summary>
        /// Static accessors for the shared cached license. They are used only inside the
        /// digitalLicenseLock section or the methods it calls.
        /// </summary>
        private static Service.Config.DigitalLicense GetCachedDigitalLicense()
        {
            return cachedDigitalLicense;
        }

        private static void SetCachedDigitalLicense(Service.Config.DigitalLicense license)
        {
            cachedDigitalLicense = license;
        }

        /// <summary>
        /// Builds a new cache from the current static key encoder, server name, repository, date
        /// service, privacy manager and update repository. PrivacyManager must be assigned
        /// beforehand.
        /// </summary>
        public ILicenseCache BuildLicenseCache()
        {
            return LicenseCacheBuilder.BuildLicenseCache(StaticKeyEncryption, ThisServer, SqlRepository, dateTimeService, PrivacyManager, systemUpdateRepository);
        }

        /// <summary>
        /// Digital license checking, admin authentication and asset limit checking is turned off for linked servers to stop them from creation assets above the limit
        /// However, for the server which is used for syncing, the asset limit will stop asset creation. 
        /// Admin credentials should be used to log in to the portal. If this server is active the old asset limits should stay enabled.
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool ShouldStopAssetCreation(IDbConnection connection)
        {
            // Short-circuit evaluation means the cloud check, which may make a network call, runs
            // only when the asset limit is exceeded. For example, an over-limit server whose cloud
            // sync link is active keeps creating assets, while an over-limit server without an
            // active link stops.
            return (HasExceededAssetLimit(connection) && !IsCloudSyncLinkActive(connection));
        }

        /// <summary>
        /// Inside the back-off window, the cached flags are returned immediately. Otherwise the
        /// check interval is chosen: the cloud sync server reads
        /// CloudConnectionCheckIntervalMinutes with a default of 60, capped at 60, and every other
        /// server uses 2 minutes. Once that much time has passed since the last check, the license
        /// is verified again. For example, with the setting at 90 the cap gives 60, so a check at
        /// 10:00 is repeated from 11:00 onwards.
        /// </summary>
        private bool IsCloudSyncLinkActive(IDbConnection connection)
        {
            lock (digitalLicenseLock)
            {
                // Compares against UTC, matching how HandleTransientCloudFailure sets
                // digitalLicenseRetryAfter.
                if (DateTime.UtcNow < digitalLicenseRetryAfter)
                {
                    return isCloudLinkActive && isDigitalLicenseValid;
                }

                // Verify the digital license if the connection to the cloud can be established or if linked server is over the asset limit
                bool isCurrentServerCloudSyncServer = IsCurrentServerTheCloudSyncServer();
                int minutesConfig;
                if (isCurrentServerCloudSyncServer)
                {
                    minutesConfig = ConfigurationReader.GetIntSetting("CloudConnectionCheckIntervalMinutes", 60, 1);
                    if (minutesConfig > 60)
                    {
                        minutesConfig = 60;
                    }
                }
                else
                {
                    minutesConfig = 2;
                }
                
                // lastCloudLinkCheck moves only when a cloud lookup reaches TryGetDigitalLicense
                // or CheckCloudLinkActive. Calls answered from the six-hour cache therefore
                // re-enter VerifyDigitalLicense each time and return from its first check.
                if (DateTime.UtcNow.AddMinutes(-1 * minutesConfig) >= lastCloudLinkCheck)
                {
                    return VerifyDigitalLicense(connection, isCurrentServerCloudSyncServer);
                }

                return isCloudLinkActive && isDigitalLicenseValid;
            }
        }

        /// <summary>
        /// Reuses the cached license while it is still valid at least six hours before its
        /// TimeToLive. Otherwise it fetches the cloud configuration, gets the license string
        /// through TryGetDigitalLicense, decodes it bypassing the license cache, and validates it.
        /// A valid license is cached with its date as TimeToLive. Transient cloud failures fall
        /// back to HandleTransientCloudFailure. Any other fetch failure clears both flags, and on
        /// the sync server it also clears the stored license.
        /// </summary>
        private bool VerifyDigitalLicense(IDbConnection connection, bool isCloudSyncServer)
        {
            try
            {
                var licenseInformationSource = DiContainer.GetInstance<ILicenseInformationSource>();
                ICloudApiManager cloudApiManager = DiContainer.GetInstance<ICloudApiManager>();
                var dateTime = DiContainer.GetInstance<Utilities.IDateTimeService>().GetDatabaseDateTime();

                // Cache the digital license in memory if it is valid for another 6 hours
                if (GetCachedDigitalLicense() != null && GetCachedDigitalLicense().TimeToLive.AddHours(-6) > dateTime && isDigitalLicenseValid)
                {
                    return true;
                }

                try
                {
                    LecDigitalLicense digitalLicense;
                    CloudConfiguration cloudConfiguration = cloudApiManager.GetCloudConfiguration(string.Empty);

                    if (!TryGetDigitalLicense(connection, isCloudSyncServer, cloudConfiguration, out digitalLicense))
                    {
                        return false;
                    }

                    // bypassCache forces the freshly fetched string to be decoded instead of
                    // reusing an earlier result.
                    LicenseInformation licenseInformation = licenseInformationSource.GetLicenseInformation(digitalLicense.DigitalLicense, bypassCache: true);

                    if (!IsValidDigitalLicense(licenseInformation))
                    {
                        // Only the cloud sync server stores the license in the database, so only
                        // it clears that copy when the license turns out invalid.
                        if (isCloudSyncServer)
                        {
                            SaveDigitalLicense(null, connection);
                        }
                        return false;
                    }

                    // TimeToLive is taken from the decoded license's Date. That date drives both
                    // the six-hour reuse check and the 24-hour grace period.
                    SetCachedDigitalLicense(new Service.Config.DigitalLicense { License = digitalLicense.DigitalLicense, TimeToLive = licenseInformation.Date });
                    isDigitalLicenseValid = true;
                    return true;
                }
                catch (MultiregionConfigUnavailableException mrcException)
                {
                    return HandleTransientCloudFailure(mrcException);
                }
                catch (Exception exception) when (exception is HttpRequestException || exception is TaskCanceledException)
                {
                    return HandleTransientCloudFailure(exception);
                }
                catch (Exception exception)
                {
                    Logger.Warn("Failed to fetch digital license. " + exception.Message);
                    isDigitalLicenseValid = false;
                    isCloudLinkActive = false;
                    if (isCloudSyncServer)
                    {
                        SaveDigitalLicense(null, connection);
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Error("Failed to verify digital license", exception);
                isDigitalLicenseValid = false;
                isCloudLinkActive = false;
            }

            return (GetCachedDigitalLicense() != null && GetCachedDigitalLicense().TimeToLive.AddHours(24) < DateTime.UtcNow) ? isDigitalLicenseValid : false;
        }

        /// <summary>
        /// Handle a transient cloud-config failure: log briefly, back off via
        /// the shared reverify window, and keep the previously validated cache
        /// when its 24-hour grace period hasn't expired.
        /// </summary>
        private bool HandleTransientCloudFailure(Exception exception)
        {
            Logger.Warn("Skipping digital license verification (transient cloud failure): " + exception.Message);
            digitalLicenseRetryAfter = DateTime.UtcNow.AddMinutes(LecSettings.LecMultiregionConfigCooldownInMinutes);
            if (GetCachedDigitalLicense() == null || GetCachedDigitalLicense().TimeToLive.AddHours(24) <= DateTime.UtcNow)
            {
                isDigitalLicenseValid = false;
            }
            return isDigitalLicenseValid;
        }

        /// <summary>
        /// A null argument clears the stored license. The method opens its own DatabaseContext on
        /// the caller's connection, disposes it in finally, and only logs failures, so license
        /// verification goes on even if the save fails.
        /// </summary>
        private static void SaveDigitalLicense(string digitalLicense, IDbConnection connection)
        {
            try
            {
                ICloudConfigurationRepository repository = DiContainer.GetInstance<ICloudConfigurationRepository>();
                DatabaseContext context = new DatabaseContext(connection);
                try
                {
                    repository.UpdateDigitalLicenseInDatabase(digitalLicense, context);
                }
                finally
                {
                    context?.Dispose();
                }
            }
            catch (Exception exception)
            {
                Logger.Error("Failed to save digital license", exception);
            }
        }

        /// <summary>
        /// A server that is not the cloud sync server trusts the DigitalLicenseInfo carried in the
        /// cloud configuration, and a blank value means failure. The sync server first confirms
        /// that the cloud link is active, clearing the stored license if it is not. It then fetches
        /// the license through a GraphQL client for the multiregion edge URL and saves the result.
        /// A missing multiregion config throws so that the transient handler in the caller takes
        /// over.
        /// </summary>
        private bool TryGetDigitalLicense(IDbConnection connection, bool isCloudSyncServer, CloudConfiguration cloudConfiguration, out LecDigitalLicense digitalLicense)
        {
            digitalLicense = null;
            if (!isCloudSyncServer)
            {
                // Check if wrong config was downloaded, if so we should quit
                if (string.IsNullOrWhiteSpace(cloudConfiguration?.DigitalLicenseInfo))
                {
                    isDigitalLicenseValid = false;
                    return false;
                }

                // Recorded only after the configuration has passed the blank check, so a bad
                // download does not count as a successful link check.
                lastCloudLinkCheck = DateTime.UtcNow;
                isCloudLinkActive = true;
                digitalLicense = new LecDigitalLicense
                {
                    DigitalLicense = cloudConfiguration.DigitalLicenseInfo,
                    ErrorCode = ErrorCode.OK
                };
            }
            else
            {
                if (cloudConfiguration == null)
                {
                    isDigitalLicenseValid = false;
                    return false;
                }

                if (!CheckCloudLinkActive(cloudConfiguration, connection))
                {
                    SaveDigitalLicense(null, connection);
                    isDigitalLicenseValid = false;
                    return false;
                }

                IEnterpriseServiceAgent enterpriseServiceAgent = DiContainer.GetInstance<IEnterpriseServiceAgent>();
                MultiregionConfig multiregionConfig = DiContainer.GetInstance<IMultiregionManager>().GetConfig();

                // Without multiregion config the fetch is skipped and handled as a transient failure.
                if (multiregionConfig == null)
                {
                    throw new MultiregionConfigUnavailableException("Multiregion config is unavailable; skipping digital license fetch.");
                }

                // The client is disposed as soon as the license has been fetched and saved. It
                // receives this instance as an argument.
                using (IGraphQLClient graphQLClient = enterpriseServiceAgent.CreateClient(multiregionConfig.EdgeGraphQLUrl, this))
                {
                    digitalLicense = enterpriseServiceAgent.GetDigitalLicense(graphQLClient, cloudConfiguration);
                    SaveDigitalLicense(digitalLicense.DigitalLicense, connection);
                }
            }

            return true;
        }

        /// <summary>
        /// Checks run in order: the license must exist, be validated and be of the Digital type.
        /// The first failure logs a reason, clears isDigitalLicenseValid and returns false.
        /// </summary>
        private bool IsValidDigitalLicense(LicenseInformation licenseInformation)
        {
            if (licenseInformation == null)
            {
                Logger.Warn("Failed to decode license");
                isDigitalLicenseValid = false;
                return false;
            }

            if (!licenseInformation.Validated)
            {
                Logger.Warn("License not validated");
                isDigitalLicenseValid = false;
                return false;
            }

            if (licenseInformation.Type != LicenseType.Digital)
            {
                Logger.Warn("Not a digital license");
                isDigitalLicenseValid = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stores the check time and the result whatever the outcome, so a failed link check also
        /// restarts the interval in IsCloudSyncLinkActive.
        /// </summary>
        private bool CheckCloudLinkActive(CloudConfiguration cloudConfiguration, IDbConnection connection)
        {
            bool result = DiContainer
                .GetInstance<ICloudSyncStatusManager>()
                .IsCloudLinkActive(cloudConfiguration, connection);

            lastCloudLinkCheck = DateTime.UtcNow;
            isCloudLinkActive = result;

            return result;
        }

        /// <summary>
        /// A null cache or license yields false, because a null result of the lifted comparison is
        /// not true.
        /// </summary>
        private bool HasExceededAssetLimit(IDbConnection connection)
        {
            return LicenseCache?.License?.IsOverAssetLimit(connection) == true;
        }

        /// <summary>
        /// Scanconfig.zip
        /// </summary>
        /// <returns></returns>
        public MemoryStream GetMemConfigZippedStream()
        {
            return
             Utilities.Zipping.ZippingUtils.GZipStringToMemoryStream(TsysRegistry
                                 .CreateString() + "------\r\n" + TsysFiles
                                 .CreateString() + "------\r\n" +
                             TsysSerialsCache.CreateString() +
                             "------\r\n");
        }

        public TblAssetGroupsCache TblAssetGroups => tblAssetGroups;
        public TsysAdsiScheduleCache TsysAdsiSchedule => tsysAdsiSchedule;

        public TsysAsDomainsCache TsysAsDomainsCache => tsysAsDomainsCache;

        public TsysAsOUCache TsysAsOU => tsysAsOU;
        public ITsysASServersCache TsysAsServersCache => tsysAsServersCache;
        public TsysAssetGroupScanCache TsysAssetGroupScan => tsysAssetGroupScan;

        public ITsysAssetTypeExcludeCache TsysAssetTypeExclude => tsysAssetTypeExclude;

        public TsysAsSitesCache TsysAsSites => tsysAsSites;

        public TsysAsWorkgroupsCache TsysAsWorkgroups => tsysAsWorkgroups;
        public TsysConfigCache TsysConfig => tsysConfig;

        public TsysCredentialsCache TsysCredentials => tsysCredentials;
        public TsysDomainControllersCache TsysDomainControllers => tsysDomainControllers;

        public TsysDomainCredentialsCache TsysDomainCredentials => tsysDomainCredentials;

        public ITsysDomainExcludeCache TsysDomainExclude => tsysDomainExclude;

        public ITsysDoNotScanCache TsysDoNotScan => tsysDoNotScan;

        public TsysEventAlertsCache TsysEventAlerts => tsysEventAlerts;
        public TsysEventfilterCache TsysEventfilter => tsysEventfilter;

        public TsysEventIgnoreCache TsysEventIgnore => tsysEventIgnore;
        public TsysFilesCache TsysFiles => tsysFiles;
        public ITsysIPExcludeCache TsysIPExclude => tsysIPExclude;
        public TsysIPLocationsCache TsysIPLocations => tsysIPLocations;

        public TsysIPRangeCredentialsCache TsysIPRangeCredentials => tsysIPRangeCredentials;
        public TsysIPScanRangesCache TsysIpScanRanges => tsysIpScanRanges;
        public TsysLogScheduleCache TsysLogSchedule => tsysLogSchedule;

        public TsysMacBlacklistCache TsysMacBlacklist => tsysMacBlacklist;
        /// <summary>
        /// Refresh replaces this filter when the MAC blacklist changes, so two reads may return
        /// different instances.
        /// </summary>
        public IMacAddressBlackListFilter MacAddressBlackListFilter => macAddressBlackListFilter;
        private void SetMacAddressBlackListFilter(IMacAddressBlackListFilter filter) => macAddressBlackListFilter = filter;
        public TsysMailConfigCache TsysMailConfig => tsysMailConfig;

        public HtblEmailAccountsCache HtblEmailAccounts => htblEmailAccounts;

        public HtblEmailFiltersCache HtblEmailFilters => htblEmailFilters;

        public HtblEmailTemplateCache HtblEmailTemplates => htblEmailTemplates;

        public HtblAgentOptionsCache HtblAgentOptions => htblAgentOptions;

        public TsysManufacturerTranslationCache TsysManufacturerTranslation => tsysManufacturerTranslation;

        public TsysModelTranslationCache TsysModelTranslation => tsysModelTranslation;
        public TsysOidLookupCache TsysOidLookup => tsysOidLookup;
        public TsysRegistryCache TsysRegistry => tsysRegistry;
        public TsysSerialsCache TsysSerialsCache => tsysSerialsCache;

        public TsysSerialTranslationCache TsysSerialTranslation => tsysSerialTranslation;
        public TsysSystemSkuTranslationCache TsysSystemSkuTranslation => tsysSystemSkuTranslation;

        public TsysUniqueIPCredentialsCache TsysUniqueIpCredentials => tsysUniqueIpCredentials;

        public TsysUniqueWindowsCredentialsCache TsysUniqueWindowsCredentials => tsysUniqueWindowsCredentials;

        public TsysUserScheduleCache TsysUserSchedule => tsysUserSchedule;

        public TsysWaitTimeCache TsysWaitTime => tsysWaitTime;

        public HtblFooterAttachmentsCache HtblFooterAttachements => htblFooterAttachements;

        // Needed for dependency injection
        public Office365ScanningTargetCache Office365ScanningTargetCache => office365ScanningTargetCache;
        public Office365V2ScanningTargetCache Office365V2ScanningTargetCache => office365V2ScanningTargetCache;
        public TsysO365ScanningTargetCredentialCache TsysO365ScanningTargetCredentials => tsysO365ScanningTargetCredentials;
        public TsysO365V2ScanningTargetCredentialCache TsysO365V2ScanningTargetCredentials => tsysO365V2ScanningTargetCredentials;
        public AwsScanningRegionCache AwsScanningRegions => awsScanningRegions;
        public TsysAwsScanningRegionCredentialCache TsysAwsScanningRegionCredentials => tsysAwsScanningRegionCredentials;
        public IScanningTargetCache<AzureScanningTarget> AzureScanningTargetCache => azureScanningTargetCache;
        public IScanningTargetCache<SccmScanningTarget> SccmScanningTargetCache => sccmScanningTargetCache;
        public TsysAzureScanningTargetCredentialCache TsysAzureScanningTargetCredentials => tsysAzureScanningTargetCredentials;
        public IScanningTargetCache<IntuneScanningTarget> IntuneScanningTargetCache => intuneScanningTargetCache;
        public IScanningTargetCache<IntuneV2ScanningTarget> IntuneV2ScanningTargetCache => intuneV2ScanningTargetCache;

        /// <summary>
        /// Null whenever the MS Graph Azure AD scanning toggle was off at construction.
        /// </summary>
        public IScanningTargetCache<AzureAdScanningTarget> AzureAdScanningTargetCache => azureAdScanningTargetCache;
        public TsysAzureAdScanningTargetCredentialCache TsysAzureAdScanningTargetCredentials => tsysAzureAdScanningTargetCredentials;

        public TsysIntuneScanningTargetCredentialCache TsysIntuneScanningTargetCredentials => tsysIntuneScanningTargetCredentials;
        public TsysIntuneV2ScanningTargetCredentialCache TsysIntuneV2ScanningTargetCredentials => tsysIntuneV2ScanningTargetCredentials;
        public IScanningTargetCache<PerformanceCounterTarget> PerformanceCounterTargetsCache => performanceCounterTargetsCache;

        // Needed for dependency injection
        public IScanningTargetCache<ChromeOsScanningTarget> ChromeOsScanningTargetCache => chromeOsScanningTargetCache;
        public TsysChromeOsScanningTargetCredentialCache TsysChromeOsScanningTargetCredentials => tsysChromeOsScanningTargetCredentials;

        public TsysSccmScanningTargetCredentialCache TsysSccmScanningTargetCredentials => tsysSccmScanningTargetCredentials;
        public VMwareWorkspaceOneUemScanningTargetCache VMwareWorkspaceOneUemScanningTargetCache => vmwareWorkspaceOneUemScanningTargetCache;
        public TsysAirWatchScanningTargetCredentialCache TsysAirWatchScanningTargetCredentials => tsysAirWatchScanningTargetCredentials;

        public InitialNetworkInterfacesCache InitialNetworkInterfacesCache => initialNetworkInterfacesCache;

        public RemoteConfigurationCache RemoteConfigurationCache => remoteConfigurationCache;

        public CloudConfigurationCache CloudConfigurationCache
        {
            get => cloudConfigurationCache;
            set => cloudConfigurationCache = value;
        }

        public LdapConfigurationCache LdapConfigurationCache => ldapConfigurationCache;

        public AssetStateCache AssetStateCache => assetStateCache;

        /// <summary>
        /// Null until CacheExtendedDisplays has run.
        /// </summary>
        public List<ExtendedDisplayUni> ExtendedDisplayUniCache
        {
            get => extendedDisplayUniCache;
            set => extendedDisplayUniCache = value;
        }
        public string CachedMonitorFileHash
        {
            get => cachedMonitorFileHash;
            set => cachedMonitorFileHash = value;
        }

        /// <summary>
        /// Null unless the cloud scanning credential encryption toggle was on at construction.
        /// </summary>
        public CloudEncryptionCache CloudEncryptionCache
        {
            get => cloudEncryptionCache;
            set => cloudEncryptionCache = value;
        }

        public IConfigurationCache<CleanupConfiguration> CleanupConfigurationCache => cleanupConfigurationCache;

        public TsysWarrantyApiKeyCache TsysWarrantyApiKeyCache => tsysWarrantyApiKeyCache;

        public TsysIomtDeduplicationCache TsysIomtDeduplicationCache => tsysIomtDeduplicationCache;

        /// <summary>
        /// Opens a fresh connection from DB.Instance rather than from the db argument, and disposes
        /// it when the refresh finishes.
        /// </summary>
        public void Refresh(IDB db, Utilities.IDateTimeService dateTimeService)
        {
            using (IDbConnection conn = DB.Instance.NewDbConnection(114, "Refresh", "C:\\Users\\circleci\\project\\Service\\Config\\Refresh.cs"))
            {
                Refresh(conn, db, dateTimeService);
            }
        }

        /// <summary>
        /// Reads the single tsysupdate row, whose columns hold the last-changed time of each cache,
        /// and passes each value to that cache's update. Mappings run in batches so that
        /// credentials follow service settings and event alerts are rebuilt under their write lock.
        /// Relay requests and deployment schedules come last. Each mapping catches and logs its own
        /// errors, and an error outside them ends the refresh with a log entry. Without a
        /// tsysupdate row nothing is refreshed.
        /// </summary>
        public void Refresh(IDbConnection sqlConn, IDB db, Utilities.IDateTimeService dateTimeService)
        {
            try
            {
                using (DataTable dataTable = db.ExecuteDataset(sqlConn, "SELECT * FROM tsysupdate"))
                {
                    if (dataTable == null || dataTable.Rows.Count <= 0)
                    {
                        Logger.Info("Refresh config: Cannot load data from tsysupdate");
                        return;
                    }

                    DataRow dataRow = dataTable.Rows[0];

                    var tsysupdateMappings = new Dictionary<string, Action<DateTime?>>
                    {
                        { ConfigUpdateItem.ServiceSettings.ToString(), dtUpdate => UpdateServiceSettings(sqlConn, dtUpdate, TsysConfig?.Config?.InstallationMode) },
                        { ConfigUpdateItem.IPScanRanges.ToString(), dtUpdate => TsysIpScanRanges.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.DeploymentWizardRunCaches.ToString(), dtUpdate => RemoteConfigurationCache.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.CloudConfiguration.ToString(), dtUpdate => CloudConfigurationCache.Update(sqlConn, dtUpdate) },
                    };

                    AddCloudEncryptionMapping(sqlConn, tsysupdateMappings);
                    UpdateCaches(dataRow, tsysupdateMappings);

                    DateTime? lastCredentialsChanged = Utilities.Utils.FixDbNullNullableDateTime(dataRow[ConfigUpdateItem.Credentials.ToString()]);
                    // Runs after the first batch and under a distributed lock. It also re-reads
                    // the encryption settings before any credential cache is reloaded.
                    RefreshCredentials(sqlConn, db, lastCredentialsChanged);

                    UpdateCaches(dataRow, new Dictionary<string, Action<DateTime?>>
                    {
                        { ConfigUpdateItem.TsysWaitTime.ToString(), dtUpdate => TsysWaitTime.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.TsysFiles.ToString(), dtUpdate => TsysFiles.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.TsysRegistry.ToString(), dtUpdate => TsysRegistry.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.ScanningData.ToString(), dtUpdate => TsysSerialsCache.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.EventIgnore.ToString(), dtUpdate => TsysEventIgnore.Update(sqlConn, dtUpdate) },
                    });

                    var lastEventAlertChanged = Utilities.Utils.FixDbNullNullableDateTime(dataRow[ConfigUpdateItem.EventAlertsFilter.ToString()]);
                    // Holding the write lock across both cache updates and the rebuild means
                    // EventAlerts readers never see a half-built list. Both caches use the
                    // EventAlertsFilter timestamp.
                    eventAlertsLock.EnterWriteLock();
                    try
                    {
                        try
                        {
                            TsysEventAlerts.Update(sqlConn, lastEventAlertChanged);
                            TsysEventfilter.Update(sqlConn, lastEventAlertChanged);
                            BuildEventAlerts();
                        }
                        catch (Exception ex)
                        {
                            Logger.Info(ex, "Error while refreshing config: EventAlerts.");
                        }
                    }
                    finally
                    {
                        eventAlertsLock.ExitWriteLock();
                    }

                    var macBlacklistLastUpdate = Utilities.Utils.FixDbNullNullableDateTime(dataRow["MacBlacklist"]);
                    // The filter is rebuilt over the refreshed cache only when Update reports a
                    // change, so unchanged lists keep the existing filter instance.
                    var macBlacklistUpdated = TsysMacBlacklist.Update(sqlConn, macBlacklistLastUpdate);
                    if (macBlacklistUpdated)
                    {
                        SetMacAddressBlackListFilter(new MacAddressBlackListFilter(new FileLogger(LogSection.MacBlacklist), TsysMacBlacklist));
                    }

                    // Shared through the closures of the AdSchedule and UserSchedule entries. A
                    // change reported by either update triggers the domain name mapping rebuild,
                    // provided AdSchedule's entry has already run.
                    bool isScheduleUpdated = false;

                    UpdateCaches(dataRow, new Dictionary<string, Action<DateTime?>>
                    {
                        { ConfigUpdateItem.MacBlacklist.ToString(), dtUpdate => TsysMacBlacklist.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.ManufacturerTranslation.ToString(), dtUpdate => TsysManufacturerTranslation.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.ModelTranslation.ToString(), dtUpdate => TsysModelTranslation.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.SerialTranslation.ToString(), dtUpdate => TsysSerialTranslation.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.SystemSkuTranslation.ToString(), dtUpdate => TsysSystemSkuTranslation.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.Servers.ToString(), dtUpdate => TsysAsServersCache.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.TblAssetGroups.ToString(), dtUpdate => TblAssetGroups.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.TsysAssetGroupScan.ToString(), dtUpdate => TsysAssetGroupScan.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.TsysAsOu.ToString(), dtUpdate => TsysAsOU.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.AdSchedule.ToString(), dtUpdate => isScheduleUpdated |= TsysAdsiSchedule.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.UserSchedule.ToString(),
                            dtUpdate =>
                            {
                                isScheduleUpdated |= TsysUserSchedule.Update(sqlConn, dtUpdate);
                                if (isScheduleUpdated)
                                {
                                    PrineMex.Helper.DomainAdsiToNetbios.SetDomainAdsiToNetbios(PrineMex.AD.ADObject.GetDomainAdsiToNetbios());
                                }
                            }
                        },
                        { ConfigUpdateItem.DomainExcludes.ToString(), dtUpdate => TsysDomainExclude.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.IPExcludes.ToString(), dtUpdate => TsysIPExclude.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.TsysAssetTypeExclude.ToString(), dtUpdate => TsysAssetTypeExclude.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.TsysAsWorkgroups.ToString(), dtUpdate => TsysAsWorkgroups.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.TsysLogSchedule.ToString(), dtUpdate => TsysLogSchedule.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.TsysOidLookup.ToString(), dtUpdate => TsysOidLookup.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.DoNotScans.ToString(), dtUpdate => TsysDoNotScan.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.DomainControllers.ToString(), dtUpdate => TsysDomainControllers.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.AsDomains.ToString(), dtUpdate => TsysAsDomainsCache.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.AsSites.ToString(), dtUpdate => TsysAsSites.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.TsysMailConfig.ToString(), dtUpdate => TsysMailConfig.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.HtblEmailAccounts.ToString(), dtUpdate => HtblEmailAccounts.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.HtblEmailFilters.ToString(), dtUpdate => HtblEmailFilters.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.HtblEmailTemplates.ToString(), dtUpdate => HtblEmailTemplates.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.HtblAgentOptions.ToString(), dtUpdate => HtblAgentOptions.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.License.ToString(), dtUpdate => LicenseCache.RefreshLicense(dtUpdate, sqlConn, (int)TsysConfig.Config.InstallStatus, LocalizedStrings.Whitelist()) },
                        { ConfigUpdateItem.TsysIPLocations.ToString(), dtUpdate => TsysIPLocations.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.ReportFooters.ToString(), dtUpdate => HtblFooterAttachements.Update(sqlConn, dtUpdate) },
                        { ConfigUpdateItem.TsysUpdateOffice365Targets.ToString(), dtUpdate => Office365ScanningTargetCache.Update(dtUpdate, sqlConn) },
                        { ConfigUpdateItem.TsysUpdateOffice365TargetsV2.ToString(), dtUpdate => Office365V2ScanningTargetCache.Update(dtUpdate, sqlConn) },
                        { ConfigUpdateItem.TsysUpdateAwsTargets.ToString(), dtUpdate => AwsScanningRegions.Update(dtUpdate, sqlConn) },
                        { ConfigUpdateItem.TsysUpdateAzureTargets.ToString(), dtUpdate => AzureScanningTargetCache.Update(dtUpdate, sqlConn) },
                        { ConfigUpdateItem.TsysUpdateIntuneTargets.ToString(), dtUpdate => IntuneScanningTargetCache.Update(dtUpdate, sqlConn) },
                        { ConfigUpdateItem.TsysUpdateIntuneTargetsV2.ToString(), dtUpdate => IntuneV2ScanningTargetCache.Update(dtUpdate, sqlConn) },
                        { ConfigUpdateItem.TsysUpdateChromeOsTargets.ToString(), dtUpdate => ChromeOsScanningTargetCache.Update(dtUpdate, sqlConn) },
                        { ConfigUpdateItem.TsysUpdatePerformanceCounterTargets.ToString(), dtUpdate => PerformanceCounterTargetsCache.Update(dtUpdate, sqlConn) },
                        { ConfigUpdateItem.TsysUpdateSccmTargets.ToString(), dtUpdate => SccmScanningTargetCache.Update(dtUpdate, sqlConn) },
                        { "AirWatchScanningTargets", dtUpdate => VMwareWorkspaceOneUemScanningTargetCache.Update(dtUpdate, sqlConn) },
                        { ConfigUpdateItem.WarrantyApiKeyLastModificationDate.ToString(), dtUpdate => TsysWarrantyApiKeyCache.Update(sqlConn, dtUpdate) },
                    });

                    if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
                    {
                        UpdateCaches(dataRow, new Dictionary<string, Action<DateTime?>>
                        {
                            { ConfigUpdateItem.TsysUpdateAzureAdTargets.ToString(), dtUpdate => AzureAdScanningTargetCache?.Update(dtUpdate, sqlConn) },
                        });
                    }

                    UpdateCaches(dataRow, new Dictionary<string, Action<DateTime?>>
                    {
                        { ConfigUpdateItem.LdapConfigurations.ToString(), dtUpdate => LdapConfigurationCache.Update(sqlConn, dtUpdate) },
                    });

                    UpdateCaches(dataRow, new Dictionary<string, Action<DateTime?>>
                    {
                        { ConfigUpdateItem.AssetStates.ToString(), dtUpdate => AssetStateCache.Update(sqlConn, dtUpdate) },
                    });

                    // Skips the metrics settings while the column is less than 30 seconds old by
                    // database time. For example, a column set at 12:00:00 is skipped at 12:00:20
                    // and applied at 12:00:30.
                    UpdateCaches(dataRow, new Dictionary<string, Action<DateTime?>>
                    {
                        { ConfigUpdateItem.MetricsCloudSettings.ToString(), dtUpdate => InitialNetworkInterfacesCache.Update(dtUpdate, sqlConn) },
                    }, 30);

                    UpdateCaches(dataRow, new Dictionary<string, Action<DateTime?>>
                    {
                        { ConfigUpdateItem.CleanupConfiguration.ToString(), dtUpdate => CleanupConfigurationCache.RefreshCache(dtUpdate, sqlConn) },
                    });

                    UpdateCaches(dataRow, new Dictionary<string, Action<DateTime?>>
                    {
                        { ConfigUpdateItem.IomtDeduplicationRules.ToString(), dtUpdate => TsysIomtDeduplicationCache.Update(sqlConn, dtUpdate) },
                    });

                    // A null LicenseCache throws here, and the outer catch then also skips
                    // ResetDeploymentSchedule.
                    if (LicenseCache.HasLicense && LicenseCache.License.HasAccessToFeatures())
                    {
                        ValidateRelayRequests(sqlConn, dataRow);
                    }

                    ResetDeploymentSchedule(sqlConn, db, dateTimeService, dataRow);
                }
            }
            catch (Exception exception)
            {
                Logger.Info(exception, "Error while refreshing config");
            }
        }

        /// <summary>
        /// Does nothing when the column is null or equals LastDeployment. Otherwise it clears the
        /// schedule and after-scan lists under their locks, rebuilds them through
        /// DeploymentScheduler, and records the timestamp. If the rebuild throws, LastDeployment
        /// keeps its old value, so the next refresh tries again.
        /// </summary>
        private void ResetDeploymentSchedule(IDbConnection connection, IDB db, Utilities.IDateTimeService dateTimeService, DataRow dataRow)
        {
            if (dataRow[ConfigUpdateItem.DeploymentPackageSchedules.ToString()] == DBNull.Value || LastDeployment == Convert.ToDateTime(dataRow[ConfigUpdateItem.DeploymentPackageSchedules.ToString()]))
            {
                return;
            }

            lock (PackageDeploymentQueues.DeploymentScheduleListLock)
            {
                PackageDeploymentQueues.DeploymentScheduleList.Clear();
            }

            lock (PackageDeploymentQueues.DeploymentAfterScanListLock)
            {
                PackageDeploymentQueues.DeploymentAfterScanList.Clear();
            }

            DeploymentScheduler.ProcessDeploymentSchedules(connection, db, this, dateTimeService, new PrineMex.BaseClasses.AssetFactory(this));
            LastDeployment = Convert.ToDateTime(dataRow[ConfigUpdateItem.DeploymentPackageSchedules.ToString()]);
        }

        /// <summary>
        /// Logs a mode change only when TsysConfig reports an update, a previous mode is known and
        /// is not Unsupported, and the new mode differs from it.
        /// </summary>
        private void UpdateServiceSettings(IDbConnection connection, DateTime? lastUpdate, InstallationMode? previousInstallationMode)
        {
            if (TsysConfig.Update(connection, lastUpdate) && previousInstallationMode != null && previousInstallationMode != InstallationMode.Unsupported && previousInstallationMode != TsysConfig.Config.InstallationMode)
            {
                Logger.Info("Changed installation mode from " + previousInstallationMode.GetDescription() + " to " + TsysConfig.Config.InstallationMode.GetDescription());
            }
        }

        private void AddCloudEncryptionMapping(IDbConnection connection, Dictionary<string, Action<DateTime?>> mappings)
        {
            if (FeatureTogglesProvider.IsCloudScanningCredentialEncryptionEnabled)
            {
                mappings.Add(ConfigUpdateItem.CloudEncryption.ToString(), dtUpdate => CloudEncryptionCache.Update(connection, dtUpdate));
            }
        }

        /// <summary>
        /// Cache the extended display id's in memory because it is static data
        /// and querying the database for each can be slow
        /// </summary>
        public void CacheExtendedDisplays()
        {
            PrineMex.BL.DatabaseCache.ExtendedDisplayUniCache temporaryCache = new PrineMex.BL.DatabaseCache.ExtendedDisplayUniCache(this);
            ExtendedDisplayUniCache = temporaryCache.GetExtendedDisplayUnis();
            Logger.LogSection(LogSection.Monitors, LogLevel.Info, $"{ExtendedDisplayUniCache.Count} rows successfully loaded into extended display cache.");
        }

        // Generic helper method for both list types
        private static void UpdateRelationsCaches(DateTime? lastUpdate, IDbConnection connection, List<RelationsCache<int, int>> caches)
        {
            foreach (var relationsCache in caches)
            {
                try
                {
                    relationsCache.Update(connection, lastUpdate);
                }
                catch (Exception exception)
                {
                    Logger.Info(exception, $"Error while refreshing credentials: {relationsCache.GetType().Name}.");
                }
            }
        }

        // Generic helper method for both list types
        private static void UpdateRelationsCaches(DateTime? lastUpdate, IDbConnection connection, List<CaseInsensitiveRelationsCache<int>> caches)
        {
            foreach (var relationsCache in caches)
            {
                try
                {
                    relationsCache.Update(connection, lastUpdate);
                }
                catch (Exception exception)
                {
                    Logger.Info(exception, $"Error while refreshing credentials: {relationsCache.GetType().Name}.");
                }
            }
        }

        /// <summary>
        /// Reads each mapping's column from the row and invokes its action with that timestamp,
        /// which may be null. A missing column throws inside the try and is logged under its key.
        /// With minimumAgeInSeconds set, an entry whose timestamp is newer than that many seconds
        /// by database time is skipped.
        /// </summary>
        private void UpdateCaches(DataRow dataRow, Dictionary<string, Action<DateTime?>> mappings, int? minimumAgeInSeconds = null)
        {
            foreach (KeyValuePair<string, Action<DateTime?>> kvp in mappings)
            {
                try
                {
                    DateTime? dateTime = Utilities.Utils.FixDbNullNullableDateTime(dataRow[kvp.Key]);
                    if (minimumAgeInSeconds != null && dateTime != null)
                    {
                        // If the cacheLastUpdateDate exists and the service was within the configured seconds of the last update, do not update
                        if (dateTimeService.GetDatabaseDateTime() < dateTime.Value.AddSeconds(minimumAgeInSeconds.Value))
                        {
                            continue;
                        }
                    }

                    kvp.Value(dateTime);
                }
                catch (Exception exception)
                {
                    Logger.Info(exception, $"Error while refreshing config: {kvp.Key}.");
                }
            }
        }

        /// <summary>
        /// Runs when the LsAgentConfiguration timestamp is null or differs from the last one
        /// handled. Relay requests are executed only when this server has a relay configuration,
        /// but the timestamp is recorded either way. A failure is logged at debug level and leaves
        /// the timestamp unchanged, so the next refresh tries again.
        /// </summary>
        private void ValidateRelayRequests(IDbConnection connection, DataRow dataRow)
        {
            try
            {
                DateTime? dateTime = Utilities.Utils.FixDbNullNullableDateTime(dataRow["LsAgentConfiguration"]);
                if (dateTime != null && LastRelayRequestExecution == dateTime)
                {
                    return;
                }

                using (IDbContext context = dbContextFactory.Create(connection, 550, "RequestRelayValidation", "C:\\Users\\circleci\\project\\Service\\Config\\Refresh.cs"))
                {
                    // Passes this server's cached row and the current CredentialEncryption, so the
                    // manager must already be set up, which RefreshCredentials ensures earlier in
                    // Refresh.
                    using (var configManager = echoRelayConfigManagerFactory.Create(TsysAsServersCache.ThisServer, CredentialEncryption))
                    {
                        var relayConfig = configManager.GetEchoRelayConfig(context, ThisServer);

                        if (relayConfig != null)
                        {
                            configManager.ExecuteRelayRequests(context);
                        }

                        LastRelayRequestExecution = Utilities.Utils.FixDbNullDateTime(dataRow["LsAgentConfiguration"]);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBG("Could not validate request on relay: " + ex.Message + " - " + ex.GetInnermostExceptionMessage());
            }
        }

        /// <summary>
        /// Takes the SQL distributed lock, waiting up to 60000 ms. Under the lock it refreshes the
        /// encryption manager, the credentials table and every credential relation cache. Each
        /// cache's failure is logged separately. Release runs in the inner finally and Dispose in
        /// the outer one. If the lock times out, the whole credential refresh is skipped for this
        /// cycle.
        /// </summary>
        private void RefreshCredentials(IDbConnection connection, IDB db, DateTime? lastUpdate)
        {
            // After server upgrades there could be multiple LS services that are updating the credentials at the same time.
            SqlDistributedLock dManager = new SqlDistributedLock(db.ConnectionString, "DistributedCredentialsLock", DistributedLockMode.WaitForLock);
            try
            {
                if (dManager.Acquire(60000))
                {
                    try
                    {
                        // Important to update this first, as the encryption version could change
                        SetupCredentialEncryptionManager(connection, db);
                        try
                        {
                            TsysCredentials.Update(connection, lastUpdate);
                        }
                        catch (Exception ex)
                        {
                            Logger.Info(ex, "Error while refreshing config: TsysCredentials.");
                        }

                        // The MS Graph Azure AD credential cache is added separately below, under
                        // the same toggle that decided whether its target cache exists.
                        UpdateRelationsCaches(lastUpdate,
                          connection,
                          new List<RelationsCache<int, int>>
                          {
                                TsysIPRangeCredentials, TsysO365ScanningTargetCredentials, TsysO365V2ScanningTargetCredentials, TsysAwsScanningRegionCredentials,
                                TsysAzureScanningTargetCredentials, TsysIntuneScanningTargetCredentials, TsysIntuneV2ScanningTargetCredentials, TsysChromeOsScanningTargetCredentials,
                                TsysSccmScanningTargetCredentials, TsysAirWatchScanningTargetCredentials
                        });

                        if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
                        {
                            UpdateRelationsCaches(lastUpdate,
                              connection,
                              new List<RelationsCache<int, int>>
                              {
                                  TsysAzureAdScanningTargetCredentials
                              });
                        }


                        UpdateRelationsCaches(lastUpdate,
                          connection,
                          new List<CaseInsensitiveRelationsCache<int>>
                          {
                        TsysDomainCredentials, TsysUniqueWindowsCredentials, TsysUniqueIpCredentials
                          });
                    }
                    finally
                    {
                        dManager.Release();
                    }
                }
                else
                {
                    Logger.Info("Failed to acquire distributed lock for credential refresh. Skipping credential refresh to avoid conflicts with encryption rotation.");
                }
            }
            finally
            {
                dManager.Dispose();
            }
        }

        /// <summary>
        /// Rebuilt only by BuildEventAlerts while eventAlertsLock is held for writing. Readers
        /// receive copies.
        /// </summary>
        private readonly List<EventAlertDefinition> eventAlerts = new List<EventAlertDefinition>();
        private readonly ReaderWriterLockSlim eventAlertsLock = new ReaderWriterLockSlim();

        /// <summary>
        /// The caller must hold the write lock. For each alert, the filter cache is re-read and
        /// filtered by AlertID, so the cost grows with the number of alerts times the number of
        /// filters. Alerts without filters get an empty filter list.
        /// </summary>
        private void BuildEventAlerts()
        {
            eventAlerts.Clear();
            foreach (var alert in TsysEventAlerts.GetData())
            {
                var filters = new List<EventAlertFilter>();
                foreach (TsysEventfilterCachedRow t in TsysEventfilter.GetData().Where(e => e.AlertID == alert.Id))
                {
                    filters.Add(new EventAlertFilter { Compare = t.Compare, Comparevalue = t.CompareValue, TheOperator = t.Operator });
                }

                eventAlerts.Add(new EventAlertDefinition
                {
                    ID = alert.Id,
                    Alertname = alert.AlertName,
                    MailRecipients = alert.Recipients,
                    Filters = filters,
                });
            }
        }

        /// <summary>
        /// Returns a copy taken under the read lock, so callers can enumerate it while Refresh
        /// rebuilds the list.
        /// </summary>
        public IEnumerable<EventAlertDefinition> EventAlerts
        {
            get
            {
                try
                {
                    eventAlertsLock.EnterReadLock();
                    return new List<EventAlertDefinition>(eventAlerts);
                }
                finally
                {
                    eventAlertsLock.ExitReadLock();
                }
            }
        }

        public PrivacyManager PrivacyManager
        {
            get
            {
                return privacyManager;
            }

            set
            {
                privacyManager = value;
            }
        }

        public MetricsCloudCommunicator MetricsCloudCommunicator
        {
            get
            {
                return metricsCloudCommunicator;
            }

            set
            {
                metricsCloudCommunicator = value;
            }
        }

        #region AD Configuration / general service configuration

        public object AdRelationsLock => adRelationsLock;

        /// <summary>
        /// Returns false when a cloud configuration exists and BlockInOnPrem includes the
        /// ActiveScanning flag. Otherwise it returns this server's MAKEACTIVE setting, or
        /// defaultActivation when the server row is not loaded.
        /// </summary>
        public bool MakeActive(bool defaultActivation = true)
        {
            if (CloudConfigurationCache?.Config != null && TsysConfig.Config.BlockInOnPrem.HasFlag(Service.IBL.Privacy.BlockingScanFlags.Enum.ActiveScanning))
            {
                return false;
            }
            else
            {
                return TsysAsServersCache?.ThisServer?.MAKEACTIVE ?? defaultActivation;
            }
        }

        /// <summary>
        /// Re-evaluates MakeActive. If MakeActive is false then the asset will do
        /// indirect activation.
        /// </summary>
        /// <param name="scannedBy"></param>
        /// <param name="defaultActivation"></param>
        public bool MakeActiveIndirect(ScannedBy scannedBy, bool defaultActivation = true)
        {
            if (CloudConfigurationCache?.Config != null && TsysConfig.Config.BlockInOnPrem.HasFlag(Service.IBL.Privacy.BlockingScanFlags.Enum.ActiveScanning))
            {
                return false;
            }

            if (TsysAsServersCache?.ThisServer == null)
            {
                return defaultActivation;
            }
            if (TsysAsServersCache.ThisServer.MAKEACTIVEINDIRECT)
            {
                return true;
            }
            else if (TsysAsServersCache.ThisServer.MAKEACTIVE)
            {
                return SetLastSeenForIndirectScans(scannedBy);
            }
            else
            {
                return defaultActivation;
            }
        }

        /// <summary>
        /// A bit test that requires every bit of scannedBy to be present. With flags A|B, scannedBy
        /// A gives true and A|C gives false. A missing server row or a null setting fails the
        /// pattern match and gives false.
        /// </summary>
        public bool SetLastSeenForIndirectScans(ScannedBy scannedBy)
        {
            if (TsysAsServersCache?.ThisServer?.SetLastSeenForIndirectScans is ScannedBy scannedByValue)
            {
                return (scannedByValue & scannedBy) == scannedBy;
            }

            return false;
        }

        private static string SetApplicationName(string connectionString)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
            builder.ApplicationName = GetApplicationName(builder.ApplicationName);
            return builder.ConnectionString;
        }

        /// <summary>
        /// A blank name becomes "LsService", a name already starting with "LsService" is kept, and
        /// any other name gets the prefix. For example, "Scanner" becomes "LsService Scanner".
        /// Results longer than 128 characters are cut to 128.
        /// </summary>
        private static string GetApplicationName(string applicationName)
        {
            if (string.IsNullOrWhiteSpace(applicationName))
            {
                return "LsService";
            }

            string text = (applicationName.StartsWith("LsService") ? applicationName : ("LsService " + applicationName));
            if (text.Length > 128)
            {
                text = text.Substring(0, 128);
            }
            return text;
        }
        #endregion

        public ISqlRepository SqlRepository => sqlRepository;

        /// <summary>
        /// Get allowed sites for specified netbios domain name.
        /// </summary>
        /// <param name="netBiosDomainName"></param>
        /// <returns></returns>
        public List<string> GetAllowedSites(string netBiosDomainName)
        {
            try
            {
                var result = TsysAsSites.GetData(netBiosDomainName);
                if (result == null)
                {
                    Logger.LogSection(LogSection.Domain, LogLevel.Info, "No site filters for domain " + netBiosDomainName);
                    return new List<string>();
                }

                Logger.LogSection(LogSection.Domain, LogLevel.Info, "Site filters for domain " + netBiosDomainName + ": " + string.Join(", ", result.Relations));
                return new List<string>(result.Relations);
            }
            catch (Exception ex)
            {
                Logger.Info(ex, "Error getting allowed sites during scan config");
                return new List<string>();
            }
        }

        /// <summary>
        /// Compares the sync server name from the cloud configuration with ThisServer, ignoring
        /// case. A null anywhere along the chain gives false.
        /// </summary>
        public bool IsCurrentServerTheCloudSyncServer()
        {
            return this.CloudConfigurationCache?.Config?.ScanningServerName?.CaseInsensitiveEquals(this.ThisServer) == true;
        }

        /// <summary>
        /// An unknown state id or a missing cache allows the change. Only a known state with
        /// PreserveOnRescan set blocks it.
        /// </summary>
        public bool CanChangeStateOnRescan(int state)
        {
            var currentAssetState = AssetStateCache?.GetCachedItems()?.FirstOrDefault(s => s.Id == state);

            return currentAssetState == null || !currentAssetState.PreserveOnRescan;
        }

        /// <summary>
        /// Provides no IP-resolution callback, so an asset without an address skips the IP
        /// exclusion. The asset type check follows AssetTypeDetermined.
        /// </summary>
        public bool AssetIsExcluded(IScanningAsset myAsset)
        {
            return AssetIsExcluded(myAsset.AssetName, myAsset.Domain, myAsset.IpAddress, myAsset.AssetType, null, myAsset.AssetTypeDetermined);
        }

        /// <summary>
        /// When the asset has no IP address, the callback resolves one from the FQDN or the host
        /// name. The address is stored on the asset only if it is neither link-local nor CGNAT, but
        /// it is used for the exclusion check either way. The asset type always counts as
        /// determined.
        /// </summary>
        public bool AssetIsExcluded(PrineMex.Domain.Asset myAsset)
        {
            return AssetIsExcluded(myAsset.AssetName, myAsset.Domain, myAsset.IPAddress, myAsset.Assettype, () =>
            {
                string ipAddress = IpTools.GetIpAddressForFqdnOrHostName(myAsset.FQDN, myAsset.AssetName);
                if (!IpTools.IsLinkLocal(ipAddress) && !IpTools.IsCgnat(ipAddress))
                {
                    myAsset.IPAddress = ipAddress;
                }
                return ipAddress;
            }, true);
        }

        /// <summary>
        /// Looks up the exclusion by the enum's int value. Any matching row excludes the asset, and
        /// the log wording depends on whether a name is known.
        /// </summary>
        public bool AssetIsExcludedOnAssetType(AssetTypes assetType, string assetName)
        {
            ITsysAssetTypeExcludeCachedRow assetTypeExcludeCachedRow = TsysAssetTypeExclude.GetData((int)assetType);
            if (assetTypeExcludeCachedRow != null)
            {
                if (string.IsNullOrEmpty(assetName))
                {
                    LogExclusion($"Skipping assets with asset type {assetType}, excluded by asset type: {assetTypeExcludeCachedRow.Id}.");
                }
                else
                {
                    LogExclusion($"Skipping asset '{assetName}', excluded by asset type: {assetTypeExcludeCachedRow.Id}.");
                }

                return true;
            }

            return false;
        }

        private void LogExclusion(string message, Exception exception = null, LogLevel logLevel = LogLevel.Info)
        {
            Logger.LogSection(LogSection.Exclusions, logLevel, exception, message);
        }

        /// <summary>
        /// Returns true if the passed in entity is excluded due to any of the current exclusion
        /// TsysNoScan record also checked for a single IP range
        /// </summary>
        /// <param name="assetName"></param>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        public bool AssetIsExcluded(string assetName, string domain, string ipAddress, AssetTypes assetType, Func<string> fetchIPAddressOnEmpty = null, bool assetTypeIsDetermined = true)
        {
            try
            {
                LogExclusion("Checking exclusions");

                if (!string.IsNullOrWhiteSpace(assetName))
                {
                    // The first do-not-scan entry whose IsMatch accepts the name decides, so entry
                    // order only affects which id is logged.
                    var data = TsysDoNotScan.GetData().FirstOrDefault(f => f.IsMatch(assetName));
                    if (data != null)
                    {
                        LogExclusion($"Skipping asset '{assetName}', excluded by name: {data.Id}.");
                        return true;
                    }
                }

                if (!string.IsNullOrWhiteSpace(domain))
                {
                    var data = TsysDomainExclude.GetData(domain);
                    if (data != null)
                    {
                        LogExclusion($"Skipping asset '{domain}', excluded by domain: {data.Id}.");
                        return true;
                    }
                }

                if (fetchIPAddressOnEmpty != null && string.IsNullOrWhiteSpace(ipAddress))
                {
                    ipAddress = fetchIPAddressOnEmpty();
                }

                if (!string.IsNullOrWhiteSpace(ipAddress))
                {
                    // The IP exclusions are scanned for the first range containing the address,
                    // which is either the passed value or the one the callback resolved.
                    var data = TsysIPExclude.GetData().FirstOrDefault(f => f.InRange(ipAddress));
                    if (data != null)
                    {
                        LogExclusion($"Skipping asset '{ipAddress}', excluded by IP address: {data.Id}.");
                        return true;
                    }
                }

                if (!assetTypeIsDetermined)
                {
                    LogExclusion($"Asset type {assetType} was not determined; not applying the asset type exclusion.");
                    return false;
                }

                return AssetIsExcludedOnAssetType(assetType, assetName);
            }
            catch (Exception ex)
            {
                LogExclusion("Error resolving exclusions: " + ex.Message + ".");
            }

            return false;
        }

        public bool IsDomain
        {
            get
            {
                return isDomain;
            }

            set
            {
                isDomain = value;
            }
        }

        public bool ScanServerIsVistaOrLater
        {
            get
            {
                return scanServerIsVistaOrLater;
            }

            set
            {
                scanServerIsVistaOrLater = value;
            }
        }

        public string CurrentDnsDomain
        {
            get
            {
                lock (currentDnsDomainLock)
                {
                    return currentDnsDomain;
                }
            }

            set
            {
                lock (currentDnsDomainLock)
                {
                    currentDnsDomain = value;
                }
            }
        }

        public string CurrentDomain
        {
            get
            {
                lock (currentDomainLock)
                {
                    return currentDomain;
                }
            }

            set
            {
                lock (currentDomainLock)
                {
                    currentDomain = value;
                }
            }
        }

        public string CurrentUser
        {
            get
            {
                lock (currentUserLock)
                {
                    return currentUser;
                }
            }

            set
            {
                lock (currentUserLock)
                {
                    currentUser = value;
                }
            }
        }

        /// <summary>
        /// Used as the server key in many queries and cache lookups. It starts empty and must be
        /// set before InitDatabase or Refresh run.
        /// </summary>
        public string ThisServer
        {
            get
            {
                lock (thisServerLock)
                {
                    return thisServer;
                }
            }

            set
            {
                lock (thisServerLock)
                {
                    thisServer = value;
                }
            }
        }

        public string SiteId
        {
            get
            {
                lock (siteIdLock)
                {
                    return siteId;
                }
            }

            set
            {
                lock (siteIdLock)
                {
                    siteId = value;
                }
            }
        }

        /// <summary>
        /// Callers lock this object before reading or changing LocalIpAddresses, because the list
        /// itself has no internal locking.
        /// </summary>
        public object LockLocalIpAddresses => localIpAddressesLock;
        public List<Ipv4AndMask> LocalIpAddresses => localIpAddresses;

        public string InterfaceName
        {
            get
            {
                return interfaceName;
            }

            set
            {
                interfaceName = value;
            }
        }

        public string StartIpRange
        {
            get
            {
                return startIpRange;
            }

            set
            {
                startIpRange = value;
            }
        }

        public string EndIpRange
        {
            get
            {
                return endIpRange;
            }

            set
            {
                endIpRange = value;
            }
        }

        /// <summary>
        /// Callers lock this object around every access to SwitchRangeLookups.
        /// </summary>
        public object LockSwitchRangeLookups => switchRangeLookupsLock;
        public Dictionary<string, DateTime> SwitchRangeLookups => switchRangeLookups;

        public bool ModeDebug
        {
            get
            {
                return modeDebug;
            }

            set
            {
                modeDebug = value;
            }
        }

        public bool DisableAutoUpdate
        {
            get
            {
                return disableAutoUpdate;
            }

            set
            {
                disableAutoUpdate = value;
            }
        }

        public bool EnableAutoUpdate
        {
            get
            {
                return enableAutoUpdate;
            }

            set
            {
                enableAutoUpdate = value;
            }
        }

        public bool ShowQueueStatus
        {
            get
            {
                return showQueueStatus;
            }

            set
            {
                showQueueStatus = value;
            }
        }

        /// <summary>
        /// Reads this server's cached row without a null check, so it throws NullReferenceException
        /// when the row is not loaded.
        /// </summary>
        public bool AllowLsPushConfigDownload => TsysAsServersCache.ThisServer.AllowLsPushConfigDownload;

        public bool DisableScanQueue
        {
            get
            {
                return disableScanQueue;
            }

            set
            {
                disableScanQueue = value;
            }
        }

        public bool WWWHeaders
        {
            get
            {
                return wwwHeaders;
            }

            set
            {
                wwwHeaders = value;
            }
        }

        public bool NoGCCollect
        {
            get
            {
                return noGCCollect;
            }

            set
            {
                noGCCollect = value;
            }
        }

        public bool WaitForPendingFinalizers
        {
            get
            {
                return waitForPendingFinalizers;
            }

            set
            {
                waitForPendingFinalizers = value;
            }
        }

        public bool EnableServicePortOnHttp
        {
            get
            {
                return enableServicePortOnHttp;
            }

            set
            {
                enableServicePortOnHttp = value;
            }
        }

        public bool UseCustomSSLCertificate
        {
            get
            {
                return useCustomSSLCertificate;
            }

            set
            {
                useCustomSSLCertificate = value;
            }
        }

        public string CertificateThumbPrint
        {
            get
            {
                return certificateThumbPrint;
            }

            set
            {
                certificateThumbPrint = value;
            }
        }

        public string CertificateHashAlgorithm
        {
            get
            {
                return certificateHashAlgorithm;
            }

            set
            {
                certificateHashAlgorithm = value;
            }
        }

        public int ListenPort
        {
            get
            {
                return listenPort;
            }

            set
            {
                listenPort = value;
            }
        }

        public bool IsNewInstall
        {
            get
            {
                return isNewInstall;
            }

            set
            {
                isNewInstall = value;
            }
        }

        public int SqlServerVersion
        {
            get
            {
                return sqlServerVersion;
            }

            set
            {
                sqlServerVersion = value;
            }
        }

        public string SqlServerVersionFull
        {
            get
            {
                return sqlServerVersionFull;
            }

            set
            {
                sqlServerVersionFull = value;
            }
        }

        public string SqlServerCompatibility
        {
            get
            {
                return sqlServerCompatibility;
            }

            set
            {
                sqlServerCompatibility = value;
            }
        }

        public SqlServerEngines SqlServerEngine
        {
            get
            {
                return sqlServerEngine;
            }

            set
            {
                sqlServerEngine = value;
            }
        }

        /// <summary>
        /// AddOutdatedPackageStepCondition compares package conditions against this value, so it
        /// should be set before InitDatabase runs.
        /// </summary>
        public string ServiceVersion
        {
            get
            {
                lock (serviceVersionLock)
                {
                    return serviceVersion;
                }
            }

            set
            {
                lock (serviceVersionLock)
                {
                    serviceVersion = value;
                }
            }
        }

        /// <summary>
        /// Interlocked.Read keeps the 64-bit read atomic even on 32-bit processes.
        /// </summary>
        public long TotalProcessed => Interlocked.Read(ref totalProcessed);

        public void IncrementTotalProcessed()
        {
            Interlocked.Increment(ref totalProcessed);
        }

        /// <summary>
        /// Interlocked.Exchange resets the counter atomically, so an increment running at the same
        /// time is either kept or overwritten as a whole.
        /// </summary>
        public void ResetTotalProcessed()
        {
            Interlocked.Exchange(ref totalProcessed, 0L);
        }

        public int ComputerThreads
        {
            get
            {
                return computerThreads;
            }

            set
            {
                computerThreads = value;
            }
        }

        public int IpScanThreads
        {
            get
            {
                return ipScanThreads;
            }

            set
            {
                ipScanThreads = value;
            }
        }

        public int MaxDeploymentThreads
        { 
            get
            {
                return maxDeploymentThreads;
            }

            set
            {
                maxDeploymentThreads = value;
            }
        }

        public int DeploymentThreads
        {
            get
            {
                return deploymentThreads;
            }

            set
            {
                deploymentThreads = value;
            }
        }

        /// <summary>
        /// &lt;ShareID, uniID&gt; - store/find correct tsysshares.uniID on TsysShareID or type/name/location/path combination
        /// </summary>
        public Hashtable ShareUniTable => shareUniTable;

        public object LockShareUniTable => shareUniTableLock;

        /// <summary>
        /// &lt;GroupDefUniID, uniID&gt; - store/find correct tsysGroupDef.uniID on UnixGroupId or Properties combination
        /// </summary>
        public Hashtable GroupUniTable => groupUniTable;

        public object LockGroupUniTable => groupUniTableLock;

        /// <summary>
        /// &lt;GroupDefUniID, uniID&gt; - store/find correct tsysBootConfigurationUni.uniID on GUID or MuiLanguages combination
        /// </summary>
        public Hashtable BootConfigurationUniTable => bootConfigurationUniTable;

        public object LockBootConfigurationUniTable => bootConfigurationUniTableLock;

        /// <summary>
        /// &lt;AutorunID1(autoruns.java), uniID&gt; - store/find correct tsysAutorunUni.uniID on Autorun.java.ID combination
        /// </summary>
        public Hashtable AutorunUniTable => autorunUniTable;

        public object LockAutorunUniTable => autorunUniTableLock;

        /// <summary>
        /// &lt;AutorunID3(autoruns.java), uniID&gt; - store/find correct tsysAutorunLoc.uniID on Autorun.java.AutorunID3+assetID combination
        /// </summary>
        public Hashtable AutorunLocTable => autorunLocTable;

        public object LockAutorunLocTable => autorunLocTableLock;

        /// <summary>
        /// &lt;ServiceUniID, uniID&gt; - store/find correct uniID on tsysServicesUni.ServiceUniID or tsysServicesUni.ServiceName combination
        /// </summary>
        public Hashtable ServiceUniTable => serviceUniTable;

        public object LockServiceUniTable => serviceUniTableLock;

        /// <summary>
        /// &lt;LogNameFileNameUniID, uniID&gt; - store/find correct uniID on tblNtLogFiles.LogNameFileNameUniID combination
        /// </summary>
        public Hashtable NTLogFileTable => ntLogFileTable;

        public object LockNTLogFileTable => ntLogFileTableLock;

        /// <summary>
        /// &lt;LogNameMessageUniID, uniID&gt; - store/find correct uniID on tblNtLogMessages.LogNameMessageUniID combination
        /// </summary>
        public Hashtable NTLogMessageTable => ntLogMessageTable;

        public object LockNTLogMessageTable => ntLogMessageTableLock;

        /// <summary>
        /// &lt;LogNameSourceUniID, uniID&gt; - store/find correct uniID on tblNtLogSources.LogNameSourceUniID combination
        /// </summary>
        public Hashtable NTLogSourceTable => ntLogSourceTable;

        public object LockNTLogSourceTable => ntLogSourceTableLock;

        /// <summary>
        /// Exposed with its own lock like the other tables. Its key and value layout is not
        /// documented.
        /// </summary>
        public Hashtable NTLogUserTable => ntLogUserTable;

        public object LockNTLogUserTable => ntLogUserTableLock;

        /// <summary>
        /// &lt;HotFixID, uniID&gt; - store/find correct uniID on tblQFE.HotFixID combination
        /// </summary>
        public Hashtable QFEinstalledByTable => qfeInstalledByTable;

        public object LockQFEinstalledByTable => qfeInstalledByTableLock;

        /// <summary>
        /// &lt;HotFixID, uniID&gt; - store/find correct uniID on tblQFE.HotFixID combination
        /// </summary>
        public Hashtable QFEtable => qfeTable;

        public object LockQFEtable => qfeTableLock;

        public Hashtable ReliabilityRecordstable => reliabilityRecordsTable;

        public object LockReliabilityRecordstable => reliabilityRecordsTableLock;

        /// <summary>
        /// &lt;ServiceUniID, uniID&gt; - store/find correct uniID on tsysServicesUni.ServiceUniID or tsysServicesUni.ServiceName combination
        /// This is a second cache as the GetSourceIp windows capability returns a different namespace for the features
        /// </summary>
        public Hashtable FeatureUniTable => featureUniTable;

        public object LockFeatureUniTable => featureUniTableLock;

        /// <summary>
        /// The setter can swap the whole dictionary, while LockSsdpDevices remains the same object.
        /// </summary>
        public Dictionary<string, SsdpDevice> SsdpDevices
        {
            get => ssdpDevices;
            set => ssdpDevices = value;
        }

        public object LockSsdpDevices => ssdpDevicesLock;

        #region Translation helpers

        /// <summary>
        /// Blank input gives an empty string. Otherwise the first translation whose compiled regex
        /// matches supplies the name, so the order returned by GetData decides between overlapping
        /// patterns. With no match the input is returned unchanged.
        /// </summary>
        public string TranslateManufacturer(string manufacturer)
        {
            if (string.IsNullOrWhiteSpace(manufacturer))
            {
                return string.Empty;
            }

            return TsysManufacturerTranslation.GetData().FirstOrDefault(e => e.CompiledRegex.IsMatch(manufacturer))?.Name ?? manufacturer;
        }

        public string TranslateModel(string model)
        {
            if (string.IsNullOrWhiteSpace(model))
            {
                return string.Empty;
            }

            return TsysModelTranslation.GetData().FirstOrDefault(e => e.CompiledRegex.IsMatch(model))?.Name ?? model;
        }

        /// <summary>
        /// Returns the translated serial number value associated to the found translation or returns the original serial number value if no matches are found.
        /// </summary>
        /// <param name="serial"></param>
        /// <returns></returns>
        public string TranslateSerial(string serial)
        {
            if (string.IsNullOrWhiteSpace(serial))
            {
                return string.Empty;
            }

            return (TsysSerialTranslation.GetData().FirstOrDefault(e => Regex.IsMatch(serial, e.Regex, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)))?.Name ?? serial).Trim();
        }

        /// <summary>
        /// Returns the translated system sku value associated to the found translation or returns the original system sku value if no matches are found.
        /// </summary>
        /// <param name="systemSku"></param>
        /// <returns></returns>
        public string TranslateSystemSku(string systemSku)
        {
            if (string.IsNullOrWhiteSpace(systemSku))
            {
                return string.Empty;
            }

            return TsysSystemSkuTranslation.GetData().FirstOrDefault(e => Regex.IsMatch(systemSku, e.Regex, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)))?.Name ?? systemSku;
        }

        /// <summary>
        /// Init osList
        /// </summary>
        /// <param name="conn"></param>
        public void InitTsysOsList(IDbConnection conn, IDB db)
        {
            using (DataTable dt = db.ExecuteDataset(conn, "select oscode from tsysos"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    ServiceStart.CaseInsensitiveCache.TryAdd(dr["oscode"].ToString(), string.Empty);
                }

                return;
            }
        }

        #endregion
    }
}
