/*
 * Registers the program's services in a Microsoft.Extensions.DependencyInjection collection and
 * then gives static access to the provider built from it. OnInitialize adds a long list of
 * registrations, almost all singletons plus some transients, factories and ready-made instances,
 * and uses reflection to register whole families of types: repositories, message handlers, cleanup
 * managers and asset field strategies. Registering builds nothing; the caller builds the provider
 * from the collection and passes it to SetServiceProvider, after which GetInstance and
 * GetServiceProvider read it from a static field. The scan configuration is created lazily on its
 * first resolve and cached in a second static field, and the IScanConfig and privacy manager
 * registrations are resolved through it. Any exception thrown while registering is logged and
 * rethrown.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.IO.Abstractions;
using System.Linq;
using System.Reflection;
using Miletra.EF.Toolkit;
using Miletra.IScanning.Linux.Commands;
using Miletra.IScanning.Linux.Commands.Common;
using Miletra.IScanning.Linux.Orchestrators;
using Miletra.IScanning.Linux.Orchestrators.Common;
using Miletra.IScanning.Linux.Parsers;
using Miletra.IScanning.Linux.Parsers.Common;
using Miletra.IScanning.Linux.Validators;
using Miletra.IScanning.Linux.WebCalls;
using Miletra.IScanning.MsStore;
using Miletra.PassiveScanning;
using Miletra.PassiveScanning.Domain.Parsers;
using Miletra.PassiveScanning.Handlers;
using Miletra.Scanning;
using Miletra.Scanning.Helper;
using Miletra.Scanning.Linux;
using Miletra.Scanning.Linux.Commands;
using Miletra.Scanning.Linux.Commands.Common;
using Miletra.Scanning.Linux.IValidators;
using Miletra.Scanning.Linux.Orchestrators;
using Miletra.Scanning.Linux.Orchestrators.Common;
using Miletra.Scanning.Linux.Parsers;
using Miletra.Scanning.Linux.Parsers.Common;
using Miletra.Scanning.Linux.Validators;
using Miletra.Scanning.Linux.WebCalls;
using Miletra.Scanning.Mac;
using Miletra.Scanning.Windows.AzureAd;
using Miletra.Scanning.Windows.CertificateScanning;
using Miletra.Scanning.Windows.DriverScanning;
using Miletra.Scanning.Windows.MsStore;
using Miletra.Scanning.Windows.Wmi;
using Miletra.Scanning.Windows.Wmi.Interfaces;
using PrineMex.BL;
using PrineMex.BL.ActiveDirectory;
using PrineMex.BL.Aix;
using PrineMex.BL.AlertMailing;
using PrineMex.BL.AssetChangeLog;
using PrineMex.BL.AssetExclusion;
using PrineMex.BL.Autorun;
using PrineMex.BL.AWS;
using PrineMex.BL.AzureAd;
using PrineMex.BL.Boot;
using PrineMex.BL.CatalogSoftware;
using PrineMex.BL.CertificateScanning;
using PrineMex.BL.ChromeOs;
using PrineMex.BL.Citrix;
using PrineMex.BL.Configuration;
using PrineMex.BL.Credentials;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Deployment;
using PrineMex.BL.DriverScanning;
using PrineMex.BL.DuplicateMerging;
using PrineMex.BL.Echo;
using PrineMex.BL.ExtendedDisplay;
using PrineMex.BL.Features;
using PrineMex.BL.Groups;
using PrineMex.BL.Helper;
using PrineMex.BL.Helpdesk;
using PrineMex.BL.Helpdesk.Mailing;
using PrineMex.BL.HTTP;
using PrineMex.BL.HyperV;
using PrineMex.BL.Intune;
using PrineMex.BL.Jobs;
using PrineMex.BL.Licenses.LicenseFactories;
using PrineMex.BL.Linux;
using PrineMex.BL.LsAgent;
using PrineMex.BL.LsPush;
using PrineMex.BL.MacAddress;
using PrineMex.BL.Office365;
using PrineMex.BL.OperatingSystems;
using PrineMex.BL.QuickFixes;
using PrineMex.BL.Recognition;
using PrineMex.BL.Services;
using PrineMex.BL.Shares;
using PrineMex.BL.SNMP;
using PrineMex.BL.Softwares;
using PrineMex.BL.UniTables;
using PrineMex.BL.Vmware;
using PrineMex.BL.WindowsCluster;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Lec;
using PrineMex.DL.Repositories;
using PrineMex.DL.Repositories.Keyboard;
using PrineMex.DL.Repositories.Privacy;
using PrineMex.DL.Repositories.WebUsers;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.LocalInstallationNotifications;
using PrineMex.IBL;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.IBL.Aix;
using PrineMex.IBL.AssetChangeLog;
using PrineMex.IBL.AssetExclusion;
using PrineMex.IBL.Autorun;
using PrineMex.IBL.Azure;
using PrineMex.IBL.AzureAd;
using PrineMex.IBL.Boot;
using PrineMex.IBL.CatalogSoftware;
using PrineMex.IBL.CertificateScanning;
using PrineMex.IBL.Citrix;
using PrineMex.IBL.Configuration;
using PrineMex.IBL.Credentials;
using PrineMex.IBL.DatabaseCleaning;
using PrineMex.IBL.Deployment;
using PrineMex.IBL.DriverScanning;
using PrineMex.IBL.DuplicateMerging;
using PrineMex.IBL.Echo;
using PrineMex.IBL.ExtendedDisplay;
using PrineMex.IBL.Features;
using PrineMex.IBL.Groups;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Helpdesk;
using PrineMex.IBL.HyperV;
using PrineMex.IBL.Intune;
using PrineMex.IBL.Linux;
using PrineMex.IBL.Office365;
using PrineMex.IBL.OperatingSystems;
using PrineMex.IBL.PerformanceCounters;
using PrineMex.IBL.QuickFixes;
using PrineMex.IBL.Recognition;
using PrineMex.IBL.Services;
using PrineMex.IBL.Shares;
using PrineMex.IBL.SNMP;
using PrineMex.IBL.Softwares;
using PrineMex.IBL.UniTables;
using PrineMex.IBL.Vmware;
using PrineMex.IBL.VMwareWorkspaceOneUem;
using PrineMex.IBL.WindowsCluster;
using PrineMex.IDL;
using PrineMex.IDL.Aix;
using PrineMex.IDL.Keyboard;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Privacy;
using PrineMex.IDL.WebUsers;
using PrineMex.ISA;
using PrineMex.ISA.AzureAd;
using PrineMex.ISA.CreateLicenseToken;
using PrineMex.ISA.HyperV;
using PrineMex.ISA.OAuthToken;
using PrineMex.ISA.Recognition;
using PrineMex.ISA.WindowsCluster;
using PrineMex.LECServiceAgent.BL;
using PrineMex.LECServiceAgent.BL.Factories;
using PrineMex.LECServiceAgent.BL.Jobs;
using PrineMex.LECServiceAgent.BL.Managers;
using PrineMex.LECServiceAgent.BL.MasterData;
using PrineMex.LECServiceAgent.BL.MessageHandling;
using PrineMex.LECServiceAgent.BL.MessageHandling.AssetFieldStrategy;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MasterData;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.LECServiceAgent.SA;
using PrineMex.Logging;
using PrineMex.SA;
using PrineMex.SA.AzureAd;
using PrineMex.SA.ChromeOs;
using PrineMex.SA.Citrix;
using PrineMex.SA.CreateLicenseToken;
using PrineMex.SA.HyperV;
using PrineMex.SA.Laps;
using PrineMex.SA.Linux;
using PrineMex.SA.OAuthToken;
using PrineMex.SA.Recognition;
using PrineMex.SA.VMwareWorkspaceOneUem;
using PrineMex.SA.WindowsCluster;
using PrineMex.Syncer.Extensions;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.DistributedLocking;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.EventAggregator;
using PrineMex.Utilities.Excel;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.JSON;
using PrineMex.Utilities.License.LicenseFactories;
using Miletra.WarrantyScanning.Dell;
using Miletra.WarrantyScanning.Hp;
using Miletra.WarrantyScanning.Interfaces;
using PrineMex.BaseClasses;
using PrineMex.Config;
using PrineMex.Deployment;
using PrineMex.Helper;
using PrineMex.Interfaces;
using PrineMex.Jobs;
using PrineMex.Mac;
using PrineMex.Queue;
using PrineMex.Recognition;
using PrineMex.Threading;
using PrineMex.UpgradeActions;
using log4net;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Service.DatabaseCleaning;
using IMemoryHelper = Miletra.Scanning.IMemoryHelper;

namespace PrineMex;

/// <summary>
/// Static holder, so its two static fields are shared by the whole process rather than by one
/// provider: the provider passed to SetServiceProvider and the scan configuration cached by its
/// factory.
/// </summary>
public static class DiContainer
{
    /// <summary>
    /// Shared log4net logger used to report failures in OnInitialize and GetInstance. It is also
    /// passed into the VCenter logging adapter and into both AddScanningServices calls, so those
    /// registrations write through this same logger.
    /// </summary>
    private static readonly ILog log = LogManager
        .GetLogger(typeof(DiContainer));

    /// <summary>
    /// Stays null until SetServiceProvider runs, so SetServiceProvider must run before GetInstance
    /// or GetServiceProvider is used.
    /// </summary>
    private static IServiceProvider serviceProvider;
    /// <summary>
    /// Assigned by the ScanConfiguration factory on its first run and never reset in this class. A
    /// provider built later from a second Initialize call therefore gets back the same object,
    /// which still holds the services of the provider that first created it.
    /// </summary>
    private static ScanConfiguration scanConfiguration;

    /// <summary>
    /// Public entry point that only delegates to OnInitialize. It records descriptors in the given
    /// collection and builds no objects, so the caller still has to build a provider and pass it to
    /// SetServiceProvider. Calling it twice on one collection appends every registration a second
    /// time.
    /// </summary>
    public static void Initialize(IServiceCollection serviceCollection)
    {
        OnInitialize(serviceCollection);
    }

    /// <summary>
    /// Fills the collection in one pass. Constructor dependencies are matched by the container when
    /// services are resolved, so line order does not matter for them. Order matters only where the
    /// same service type is registered more than once, because the last registration is the one a
    /// single GetService call returns.
    /// </summary>
    private static void OnInitialize(IServiceCollection e)
    {
        // The two catch blocks below log whatever escapes the registrations, including AddJobs and
        // the reflection scans, and then rethrow it so startup does not continue with a
        // half-filled collection.
        try
        {
            // The AddSingleton<TService, TImplementation> form defers construction: the container
            // builds the implementation once per provider, on first resolve, and fills its
            // constructor from the other registrations here.
            e.AddSingleton<IDistributedLockProvider, SqlDistributedLockProvider>();
            e.AddSingleton<IJobRunner, JobRunner>();
            // Built right now and handed over as an instance, so every resolve of IMemoryCache
            // returns this one object. The container does not dispose instances it was given.
            e.AddSingleton<IMemoryCache>(new MemoryCache(new MemoryCacheOptions()));
            e.AddSingleton<IComputerWaitQueue, ComputerWaitQueue>();
            e.AddSingleton<IIpWaitQueue, IpWaitQueue>();
            e.AddSingleton<IAssetManager, AssetManager>();
            e.AddSingleton<IAssetGroupManager, AssetGroupManager>();
            e.AddSingleton<IAssetFactory, AssetFactory>();
            e.AddSingleton<IAssetMacAddressManager, AssetMacAddressManager>();
            e.AddSingleton<IAssetUserRelationManager, AssetUserRelationManager>();
            e.AddSingleton<IAdUserManager, AdUserManager>();
            e.AddSingleton<IAdGroupManager, AdGroupManager>();
            e.AddSingleton<ISoftwareManager, SoftwareManager>();
            e.AddSingleton<ISoftwareUniManager, SoftwareUniManager>();
            e.AddSingleton<ISoftwareHistoryManager, SoftwareHistoryManager>();
            e.AddSingleton<IAssetCustomManager, AssetCustomManager>();
            e.AddSingleton<IAssetErrorManager, AssetErrorManager>();
            e.AddSingleton<IAssetTypeExcludeManager, AssetTypeExcludeManager>();
            e.AddSingleton<IAssetExclusionReasonManager, AssetExclusionReasonManager>();
            e.AddSingleton<IEventAggregator, PrineMex.Utilities.EventAggregator.EventAggregator>();
            // Also a ready-made instance, created while registering rather than on first resolve.
            // Every consumer of IDataEncryption shares it.
            e.AddSingleton<IDataEncryption>(new DataEncryption());
            e.AddSingleton<ITableInfoReader, TableInfoReader>();
            e.AddSingleton<IDatabaseSqlRepository, DatabaseSqlRepository>();
            e.AddSingleton<IDatabaseSqlServerManager, DatabaseSqlServerManager>();
            e.AddSingleton<IS3ServiceAgentFactory, S3ServiceAgentFactory>();

            // One factory object is registered under two interfaces, so both resolve to the very
            // same instance. Registering the class type twice instead would give two separate
            // singletons, one per service type.
            var dbContextFactory = new DbContextFactory(true);
            e.AddSingleton<IDbContextFactory>(dbContextFactory);
            e.AddSingleton<IResettableDbContextFactory>(dbContextFactory);
            // Both objects come from static Instance properties. The container hands out objects
            // that already exist, and code that reads those properties directly sees the same
            // instances as injected consumers.
            e.AddSingleton<IDB>(DB.Instance);
            e.AddSingleton<ITelemetry>(Telemetry.Instance);

            e.AddSingleton<IDynamicGroupRepository, DynamicGroupRepository>();
            e.AddSingleton<IEchoGroupManager, EchoGroupManager>();
            e.AddSingleton<ILsAgentConfigManager, LsAgentConfigManager>();
            e.AddSingleton<IRelaySecretManager, RelaySecretManager>();
            e.AddSingleton<IRelayCredentialProvider, RelayCredentialProvider>();
            e.AddSingleton<IRelayEnrolmentState, RelayEnrolmentState>();
            e.AddSingleton<IRelayAuthGuard, RelayAuthGuard>();
            e.AddSingleton<IEchoConfigurationServiceAgentFactory, EchoConfigurationServiceAgentFactory>();
            e.AddSingleton<IEchoRelayConfigManagerFactory, EchoRelayConfigManagerFactory>();
            e.AddSingleton<IFolderConnecter, FolderConnecter>();
            e.AddSingleton<IAssetJournalManager, AssetJournalManager>();
            e.AddSingleton<IInitialPushManager, InitialPushManager>();
            e.AddSingleton<IRegularSyncManager, RegularSyncManager>();
            e.AddSingleton<IGrpcChannelFactory, GrpcChannelFactory>();
            e.AddSingleton<IAsServerManager, AsServerManager>();
            e.AddSingleton<IScanFileManager, ScanFileManager>();
            e.AddSingleton<ICredentialScanner, PrineMex.SnmpScanning.SnmpScanner>();
            e.AddSingleton<IOidManager, OidManager>();
            e.AddSingleton<IEchoManager, PrineMex.Echo.EchoManager>();
            e.AddSingleton<PrineMex.Utilities.IRegistryManager, PrineMex.BL.Registry.RegistryManager>();
            e.AddSingleton<IIpScan, IpScanner>();
            e.AddSingleton<ICitrixScanning, CitrixScanning>();
            e.AddSingleton<ICitrixSessionFactory, CitrixSessionFactory>();
            e.AddSingleton<ICitrixClient, CitrixClient>();
            e.AddSingleton<ICitrixManager, CitrixManager>();
            e.AddSingleton<IVmwareGuestManager, VmwareGuestManager>();
            // Transient: each resolve builds a new manager. A singleton that takes one in its
            // constructor keeps that single instance for the whole life of the singleton.
            e.AddTransient<IEsxiManager, EsxiManager>();
            e.AddTransient<IVCenterManager, VCenterManager>();

            // VCenter Scanning
            e.AddSingleton<Miletra.VCenterScanning.Interfaces.IIpAddressDataProvider,
                PrineMex.Utilities.IpAddresses.IpAddressDataProvider>();
            // Ready-made adapter closed over the VCenter client type, built around the shared
            // log4net logger and the given name string. Anything that asks for
            // ILogger<VCenterClient> gets this exact adapter.
            e.AddSingleton<ILogger<Miletra.VCenterScanning.VCenterClient>>(
                new ScanningLogAdapter<Miletra.VCenterScanning.VCenterClient>(log, "LogVCenterScanning"));
            // Passes the collection to the VCenter scanning library's configuration method, with
            // the IP-address data provider and ARP provider types as type arguments. The
            // registrations added here come from that method.
            Miletra.VCenterScanning.Configuration.ConfigureVCenterClient<PrineMex.Utilities.IpAddresses.IpAddressDataProvider, PrineMex.Common.ArpLookup.ArpProvider>(e);

            ServiceCollectionExtensions.AddScanningServices(e, log);
            e.AddSingleton<IScanConfigApplier, DnsSdAssetEnricher>();
            ScanningServiceExtensions.AddScanningServices(e, log);

            // This VCenterClient, from PrineMex.SA.Vmware, is a different type from the
            // Miletra.VCenterScanning.VCenterClient used in the logger above. Both are written out
            // in full so the names cannot clash. It is transient, so each resolve gets a fresh
            // client.
            e.AddTransient<PrineMex.ISA.Vmware.IVCenterClient, PrineMex.SA.Vmware.VCenterClient>();
            e.AddTransient<IMacScanningHelperFunctions, MacScanningHelperFunctions>();
            e.AddTransient<IMacOsFirewallScanning, MacOsFirewallScanning>();
            e.AddTransient<IMacRepository, MacRepository>();
            e.AddSingleton<IActiveDirectory, ActiveDirectory>();
            e.AddSingleton<IServiceStart, ServiceStart>();
            e.AddSingleton<IScanHistory, ScanHistory>();
            e.AddSingleton<IScannedCredentialsManager, ScannedCredentialsManager>();
            e.AddSingleton<IHypervScanning, HyperV.HypervScanning>();
            e.AddSingleton<PrineMex.Utilities.IDateTimeService, DateTimeService>();
            // Factory registration: on the first resolve of IPacketForwardingSettings it fetches
            // IScanConfig. That in turn runs the ScanConfiguration factory further down if it has
            // not run yet, and the config object is passed to the constructor once.
            // GetRequiredService throws if IScanConfig cannot be resolved.
            e.AddSingleton<IPacketForwardingSettings>(_ =>
                new PacketForwardingConfig(_.GetRequiredService<PrineMex.BL.IScanConfig>()));
            e.AddSingleton<IPassiveScanner, PassiveScanner>();

            // Handlers
            e.AddSingleton<IDhcpHandler, DhcpHandler>();
            e.AddSingleton<IFirstRunManager, FirstRunManager>();
            e.AddSingleton<IFirstRunHelper, FirstRunHelper>();
            e.AddSingleton<IThreadFactory, ThreadFactory>();
            e.AddSingleton<ISystemInfoHelper, SystemInfoHelper>();
            // A concrete class registered as its own service type. Consumers must ask for
            // AwsScanningRegionCache by class, not through an interface. The same pattern is used
            // for X509StoreFactory, AzureScanningTargetCache, the upgrade managers and several
            // jobs.
            e.AddSingleton<AwsScanningRegionCache, AwsScanningRegionCache>();
            e.AddSingleton<ILsAgentManager, LsAgentManager>();
            e.AddSingleton<ILsPushManager, LsPushManager>();
            e.AddSingleton<IScanningQueueManager, ScanningQueueManager>();
            e.AddSingleton<IVersionManager, VersionManager>();
            e.AddSingleton<IEnterpriseServiceAgent, EnterpriseServiceAgent>();
            e.AddSingleton<ICloudSiteInstallationsManager, CloudSiteInstallationsManager>();
            e.AddSingleton<IChromeOsServiceAgent, ChromeOsServiceAgent>();
            e.AddSingleton<IChromeOsManager, ChromeOsManager>();
            e.AddSingleton<IAwsServiceAgent, AwsServiceAgent>();
            e.AddSingleton<IAwsManager, AwsManager>();
            e.AddSingleton<IMetricsCloudCommunicator, MetricsCloudCommunicator>();
            e.AddSingleton<IPerformanceCountersAgent, PerformanceCountersAgent>();
            e.AddSingleton<IPerformanceCountersManager, PerformanceCountersManager>();
            e.AddSingleton<IDriverScanningManager, DriverScanningManager>();
            e.AddSingleton<IWmiScanner, WmiScanner>();
            e.AddSingleton<IDriverScanner, DriverScanner>();
            e.AddSingleton<IAzureAdScanning, AzureAdScanning>();
            e.AddSingleton<ICertificateScanningManager, CertificateScanningManager>();
            e.AddSingleton<ICertificateScanner, CertificateScanner>();
            e.AddSingleton<X509StoreFactory, X509StoreFactory>();
            e.AddSingleton<ICertificateScanningService, CertificateScanningService>();
            e.AddSingleton<IMsStoreScanningManager, MsStoreScanningManager>();
            e.AddSingleton<ISccmServiceAgent, SccmServiceAgent>();
            e.AddSingleton<ISccmScanningManager, SccmScanningManager>();
            e.AddSingleton<IMemoryHelper, MemoryHelper>();
            e.AddSingleton<IScanningBase, ScanErrorHandler>();
            e.AddSingleton<ILdapConnectionCreator, LdapConnectionCreator>();
            e.AddSingleton<ILdapConnectionLogger, LdapConnectionLogger>();
            e.AddSingleton<ILdapConnectionTester, LdapConnectionTester>();
            e.AddSingleton<IEventLogScanning, EventLogScanning>();
            // A ready-made queue registered under its concrete generic type. Every consumer that
            // asks for ConcurrentQueue<EventAlert> shares this one queue, which is how the event
            // alerts it holds are passed between those consumers.
            e.AddSingleton(new ConcurrentQueue<EventAlert>());
            e.AddSingleton<IActiveScanning, ActiveScanner>();
            e.AddSingleton<ICleanup, CleanupService>();
            e.AddSingleton<IWmiScanningManager, WmiScanningManager>();
            e.AddSingleton<IWmiSqlServerManager, WmiSqlServerManager>();
            e.AddSingleton<IWmiWindowsClusterNodeManager, WmiWindowsClusterNodeManager>();
            e.AddSingleton<ISqlServerManager, SqlServerManager>();
            e.AddSingleton<IWindowsClusterNodeManager, WindowsClusterNodeManager>();
            e.AddSingleton<IWindowsClusterManager, WindowsClusterManager>();
            e.AddSingleton<IWindowsClusterLogManager, WindowsClusterLogManager>();
            e.AddSingleton<IWindowsClusterLogClient, WindowsClusterLogClient>();
            e.AddSingleton<IHyperVGuestManager, HyperVGuestManager>();
            e.AddSingleton<IHyperVLogManager, HyperVLogManager>();
            e.AddSingleton<IHyperVLogClient, HyperVLogClient>();
            e.AddSingleton<Miletra.Scanning.Windows.HyperVScanning.IHyperVManager,
                Miletra.Scanning.Windows.HyperVScanning.HyperVManager>();

            // Transient: each resolve creates a new ProxySupportedHttpClientFactory. A singleton
            // that depends on it keeps the first one it was given.
            e.AddTransient<PrineMex.Utilities.HttpClient.IHttpClientFactory, ProxySupportedHttpClientFactory>();
            // Both parsers are transient, so consumers do not share parser instances.
            e.AddTransient<ICdpParser, CdpParser>();
            e.AddTransient<ILldpParser, LldpParser>();

            e.AddSingleton<IClientProxySettingsProvider, ClientProxySettingsProvider>();
            e.AddSingleton<IInternetAccessHelper, InternetAccessHelper>();
            e.AddSingleton<IAdComputerManager, AdComputerManager>();
            e.AddSingleton<IThreadListManager, ThreadListManager>();
            e.AddSingleton<ILsFallBackListManager, LsFallBackListManager>();
            e.AddSingleton<IProcessTableManager, ProcessTableManager>();
            e.AddSingleton<IScanProgressManager, ScanProgressManager>();
            e.AddSingleton<IAdsiScheduleScanning, AdsiScheduleScanner>();
            e.AddSingleton<IScanProgress, ScanProgress>();
            e.AddSingleton<ISsdpDiscovery, PrineMex.IpScanning.SsdpDiscovery>();
            e.AddSingleton<IAssetStepRunner, FileVersionScanner>();
            e.AddSingleton<IAlertMailingManager, AlertMailingManager>();
            e.AddSingleton<IComputerScanning, ComputerScanner>();
            e.AddSingleton<IPushScanning, PushScanningService>();
            e.AddSingleton<IPerformanceCounterScanning, PerformanceCounterScanning>();
            e.AddSingleton<IAssetCleanup, DatabaseInitializer>();
            e.AddSingleton<IAssetMonitorScanner, MonitorScanner>();
            e.AddSingleton<IExtendedDisplayManager, ExtendedDisplayManager>();
            e.AddSingleton<IRegistryScanning, AssetRegistryScanner>();
            e.AddSingleton<IScanningStepHandler, SoftwareScanner>();
            e.AddSingleton<IUserScanning, UserScanner>();
            e.AddSingleton<IWorkgroupScanning, WorkgroupScanner>();
            e.AddSingleton<IMuiCacheManager, MuiCacheManager>();
            e.AddSingleton<Miletra.IScanning.Windows.FirewallScanning.IFirewallManager,
                Miletra.Scanning.Windows.FirewallScanning.FirewallManager>();
            e.AddSingleton<IFirewallScanning, FirewallScanning>();
            e.AddSingleton<IAixVitalProductDataRepository, AixVitalProductDataRepository>();
            e.AddSingleton<IAixManager, AixManager>();

            e.AddSingleton<IWarrantyScanning, WarrantyScanningService>();

            // Warranty Scanning
            e.AddSingleton<IHpWarrantyApiClient, HpWarrantyApiClient>();
            e.AddSingleton<IHpWarrantyManager, HpWarrantyManager>();
            e.AddSingleton<IDellWarrantyApiClient, DellWarrantyApiClient>();
            e.AddSingleton<IDellWarrantyManager, DellWarrantyManager>();

            e.AddSingleton<IOAuthTokenServiceAgent, OAuthTokenServiceAgent>();

            // The same class registered under two interfaces yields two separate
            // JobExecutorFactory instances, one per service type, unlike the shared
            // DbContextFactory instance above.
            e.AddSingleton<IRoundTripJobExecutorFactory, JobExecutorFactory>();
            e.AddSingleton<IStatusJobExecutorFactory, JobExecutorFactory>();
            e.AddSingleton<IServiceIntegrationConfigurationFactory, ServiceIntegrationConfigurationFactory>();
            e.AddSingleton<ISyncConfigurationFactory, SyncConfigurationFactory>();
            e.AddSingleton<IJsonToFileSaver, JsonToFileSaver>();
            // Network discovery adds its registrations through its own Configuration method on the
            // same collection.
            PrineMex.BL.NetworkDiscovery.Configuration.ConfigureNetworkDiscovery(e);

            // Read while the registrations are made and captured by the closure of the
            // ScanConfiguration factory below. Its ConnectionString property is only read when
            // that factory first runs.
            ConnectionStringSettings miletraConnectionString = ConfigurationManager.ConnectionStrings["miletra"];

            e.AddSingleton<ISqlRepository, SqlRepository>();

            e.AddSingleton<IAzureScanningManager, AzureScanningManager>();
            e.AddSingleton<IAzureServiceAgent, AzureServiceAgent>();
            e.AddSingleton<AzureScanningTargetCache, AzureScanningTargetCache>();
            e.AddSingleton<IIntuneManager, IntuneManager>();
            e.AddSingleton<IIntuneAgent, IntuneAgent>();
            e.AddSingleton<IIntuneV2Manager, IntuneV2Manager>();
            e.AddSingleton<IIntuneV2Agent, IntuneV2Agent>();
            e.AddSingleton<IMsCloudServiceHelper, MsCloudServiceHelper>();
            e.AddSingleton<IOffice365Manager, Office365Manager>();
            e.AddSingleton<IOffice365Client, Office365Client>();
            e.AddSingleton<IOffice365V2Manager, Office365V2Manager>();
            e.AddSingleton<IOffice365V2ScanningManager, Office365V2ScanningManager>();
            e.AddSingleton<IOffice365V2Agent, Office365V2Agent>();
            e.AddSingleton<IOffice365V2Client, Office365V2Client>();
            e.AddSingleton<IAzureAdManager, AzureAdManager>();
            e.AddSingleton<IAzureAdAgent, AzureAdAgent>();

            #region Deployments

            e.AddSingleton<ITaskHandler, TaskHandler>();

            #endregion

            #region [========= Linux =========]

            // The Linux scanning types below are registered in groups with a shared prefix, in the
            // form Orchestrator, Commands and Parser, plus types whose names end in Common that
            // several groups depend on. The container supplies whichever of these each constructor
            // asks for.
            e.AddSingleton<ILinuxScanningManager, LinuxScanningManager>();
            e.AddSingleton<ILinuxScanningClient, LinuxScanningClient>();
            e.AddSingleton<ILinuxScanning, LinuxScanning.LinuxScanning>();

            // The per-area validators, such as SoftwareCommandsValidator, are registered further
            // down, after the upgrade tasks. Their position does not matter, because dependencies
            // are matched only when a service is resolved.
            e.AddSingleton<ICommonCommandsValidator, CommonCommandsValidator>();
            e.AddSingleton<INetworkDetectionOrchestrator, NetworkDetectionOrchestrator>();
            e.AddSingleton<INetworkDetectionCommands, NetworkDetectionCommands>();
            e.AddSingleton<INetworkDetectionParser, NetworkDetectionParser>();
            e.AddSingleton<IPciCardOrchestrator, PciCardOrchestrator>();
            e.AddSingleton<IPciCardCommands, PciCardCommands>();
            e.AddSingleton<IPciCardParser, PciCardParser>();
            e.AddSingleton<IPciCardParsersCommon, PciCardParsersCommon>();
            e.AddSingleton<IFileInfoOrchestrator, FileInfoOrchestrator>();
            e.AddSingleton<IFileInfoCommands, FileInfoCommands>();
            e.AddSingleton<IFileInfoParser, FileInfoParser>();
            e.AddSingleton<IGraphicsCardOrchestrator, GraphicsCardOrchestrator>();
            e.AddSingleton<IGraphicsCardCommands, GraphicsCardCommands>();
            e.AddSingleton<IGraphicsCardParser, GraphicsCardParser>();
            e.AddSingleton<IHardDiskOrchestrator, HardDiskOrchestrator>();
            e.AddSingleton<IHardDiskCommands, HardDiskCommands>();
            e.AddSingleton<IHardDiskParser, HardDiskParser>();
            e.AddSingleton<IHalCommandsCommon, HalCommandsCommon>();
            e.AddSingleton<IHalCommandParsersCommon, HalCommandParsersCommon>();
            e.AddSingleton<IOpticalDriveOrchestrator, OpticalDriveOrchestrator>();
            e.AddSingleton<IOpticalDriveCommands, OpticalDriveCommands>();
            e.AddSingleton<IOpticalDriveParser, OpticalDriveParser>();
            e.AddSingleton<ISoftwareOrchestrator, SoftwareOrchestrator>();
            e.AddSingleton<ISoftwareCommands, SoftwareCommands>();
            e.AddSingleton<ISoftwareParser, SoftwareParser>();
            e.AddSingleton<IVolumeOrchestrator, VolumeOrchestrator>();
            e.AddSingleton<IVolumeCommands, VolumeCommands>();
            e.AddSingleton<IVolumeParser, VolumeParser>();
            e.AddSingleton<ISoundCardOrchestrator, SoundCardOrchestrator>();
            e.AddSingleton<ISoundCardCommands, SoundCardCommands>();
            e.AddSingleton<ISoundCardParser, SoundCardParser>();
            e.AddSingleton<ISystemOrchestrator, SystemOrchestrator>();
            e.AddSingleton<ISystemCommands, SystemCommands>();
            e.AddSingleton<ISystemWebCalls, SystemWebCalls>();
            e.AddSingleton<ISystemParser, SystemParser>();
            e.AddSingleton<IPrtconfCommandCommon, PrtconfCommandCommon>();
            e.AddSingleton<IMachinfoCommandCommon, MachinfoCommandCommon>();
            e.AddSingleton<ISmbiosCommandsOrchestrator, SmbiosCommandsOrchestrator>();
            e.AddSingleton<ISmbiosCommandsCommon, SmbiosCommandsCommon>();
            e.AddSingleton<ISmbiosCommandsParsersCommon, SmbiosCommandsParsersCommon>();
            e.AddSingleton<ISmbiosCommandsCommonValidator, SmbiosCommandsCommonValidator>();
            e.AddSingleton<IBaseboardOrchestrator, BaseboardOrchestrator>();
            e.AddSingleton<IBaseboardCommands, BaseboardCommands>();
            e.AddSingleton<IBaseboardParser, BaseboardParser>();
            e.AddSingleton<IBiosOrchestrator, BiosOrchestrator>();
            e.AddSingleton<IBiosCommands, BiosCommands>();
            e.AddSingleton<IBiosParser, BiosParser>();
            e.AddSingleton<IEnclosureOrchestrator, EnclosureOrchestrator>();
            e.AddSingleton<IEnclosureCommands, EnclosureCommands>();
            e.AddSingleton<IEnclosureParser, EnclosureParser>();
            e.AddSingleton<IMemoryControllerOrchestrator, MemoryControllerOrchestrator>();
            e.AddSingleton<IMemoryControllerCommands, MemoryControllerCommands>();
            e.AddSingleton<IMemoryControllerParser, MemoryControllerParser>();
            e.AddSingleton<IMemoryDeviceOrchestrator, MemoryDeviceOrchestrator>();
            e.AddSingleton<IMemoryDeviceCommands, MemoryDeviceCommands>();
            e.AddSingleton<IMemoryDeviceParser, MemoryDeviceParser>();
            e.AddSingleton<IMemoryModuleOrchestrator, MemoryModuleOrchestrator>();
            e.AddSingleton<IMemoryModuleCommands, MemoryModuleCommands>();
            e.AddSingleton<IMemoryModuleParser, MemoryModuleParser>();
            e.AddSingleton<IProcessorOrchestrator, ProcessorOrchestrator>();
            e.AddSingleton<IProcessorCommands, ProcessorCommands>();
            e.AddSingleton<IProcessorParser, ProcessorParser>();
            e.AddSingleton<IUserCommands, UserCommands>();
            e.AddSingleton<IUserParser, UserParser>();
            e.AddSingleton<IUserOrchestrator, UserOrchestrator>();
            e.AddSingleton<IGroupParser, GroupParser>();
            e.AddSingleton<IGroupCommands, GroupCommands>();
            e.AddSingleton<IGroupOrchestrator, GroupOrchestrator>();
            e.AddSingleton<IUserLogonParser, UserLogonParser>();
            e.AddSingleton<IUserLogonCommands, UserLogonCommands>();
            e.AddSingleton<IUserLogonOrchestrator, UserLogonOrchestrator>();

            #endregion [========= Linux =========]

            e.AddSingleton<IAssetMerger, AssetMerger>();
            e.AddSingleton<IDuplicateChecker, DuplicateChecker>();
            e.AddSingleton<IScanLogging, ScanLogger>();
            e.AddSingleton<IExchangeClient, ExchangeClient>();
            e.AddSingleton<IExchangeManager, ExchangeManager>();

            e.AddSingleton<INtlogMessageManager, NtlogMessageManager>();
            e.AddSingleton<IRoleManager, RoleManager>();
            e.AddSingleton<ILogging, DefaultLogging>();
            e.AddSingleton<ISystemConfig, SystemConfig>();
            e.AddSingleton<IVMwareWorkspaceOneUemServiceAgent, VMwareWorkspaceOneUemServiceAgent>();
            e.AddSingleton<IVMwareWorkspaceOneUemManager, VMwareWorkspaceOneUemManager>();

            // [================= License =================]
            e.AddSingleton<IEncodedLicenseInformationSource, TsysConfigLicenseInformationSource>();
            e.AddSingleton<ILicenseInformationSource, LicenseInformationDecoder>();

            // Each LEC message handler type itself is registered by the assembly scan for
            // IMessageHandler further down.
            e.AddSingleton<ILecMessageHandlerFactory, LecMessageHandlerFactory>();
            // [============================ Services =============================]
            e.AddSingleton<ILecCommandManager, LecCommandManager>();
            e.AddSingleton<ILecConnectionManager, LecConnectionManager>();
            e.AddSingleton<ICloudApiManager, CloudApiManager>();
            e.AddSingleton<ICloudConfigurationManager, CloudConfigurationManager>();
            e.AddSingleton<ICloudUnlinkingManager, CloudUnlinkingManager>();
            e.AddSingleton<ICloudEncryptionManager, CloudEncryptionManager>();
            e.AddSingleton<ISystemPackageScheduleManager, SystemPackageScheduleManager>();
            e.AddSingleton<IScanningQueueStatusManager, ScanningQueueStatusManager>();
            e.AddSingleton<IInstallationDataManager, InstallationDataManager>();
            e.AddSingleton<ICloudSyncStatusManager, CloudSyncStatusManager>();
            e.AddSingleton<ILecAuthenticationManager, LecAuthenticationManager>();
            e.AddSingleton<ICatalogSoftwareFetcher, CatalogSoftwareFetcher>();
            e.AddSingleton<ICatalogSoftwareManager, CatalogSoftwareManager>();
            e.AddSingleton<ICloudJobStatusManager, CloudJobStatusManager>();
            e.AddSingleton<IHelpdeskConfig, HelpdeskConfig>();
            e.AddSingleton<IHelpdeskLogging, HelpdeskLogging>();
            e.AddSingleton<IEmailQueue, EmailQueue>();
            e.AddSingleton<ICreateLicenseTokenServiceAgent, CreateLicenseTokenServiceAgent>();
            e.AddSingleton<ICreateLicenseTokenManager, CreateLicenseTokenManager>();
            e.AddSingleton<IRecognitionDataDispatcher, RecognitionDataDispatcher>();
            e.AddSingleton<IRecognitionResultApplier, RecognitionResultApplier>();
            e.AddSingleton(new RecognitionApiCommunicatorOptions(Assembly.GetExecutingAssembly().GetName().Version
                .ToString()));
            e.AddSingleton<IRecognitionApiCommunicator, RecognitionApiCommunicator>();
            e.AddSingleton<ISafePassiveFingerprintResolver, SafePassiveFingerprintResolver>();
            e.AddSingleton<IDhcpHostnameResolver, DhcpHostnameResolver>();
            e.AddSingleton<IRecognitionManager, RecognitionManager>();
            e.AddSingleton<IRecognitionQueueManager, RecognitionQueueManager>();
            e.AddSingleton<IRecognitionConfigurationManager, RecognitionConfigurationManager>();
            e.AddSingleton<INegotiatedTermsManager, NegotiatedTermsManager>();
            e.AddSingleton<IAssetTypeMapper, AssetTypeMapper>();

            e.AddSingleton<IPerformUnlinkCloudInstallationWithoutDataDeletion,
                PerformUnlinkCloudInstallationWithoutDataDeletion>();

            // [================= Upgrade Action Tasks =================]
            e.AddSingleton<IPrefillRecognition, PrefillRecognition>();
            e.AddSingleton<ICheckNegotiatedTerms, CheckNegotiatedTerms>();
            e.AddSingleton<ICreateAssetChangeLog, CreateAssetChangeLog>();
            e.AddSingleton<IScannedAssetRecognitionManager, ScannedAssetRecognitionManager>();
            e.AddSingleton<IAssetRadarDevicesContainer, AssetRadarDevicesContainer>();
            e.AddSingleton<IScanServerNetworkAdapters, ScanServerNetworkAdapters>();
            e.AddSingleton<IAssetRadarManager, AssetRadarManager>();
            e.AddSingleton<IAssetChangeTracker, AssetChangeTracker>();
            e.AddSingleton<IIpRescanner, IpRescanner>();
            e.AddSingleton<ILicenseTokenManager, LicenseTokenManager>();
            e.AddSingleton<IUrlChecker, UrlChecker>();
            e.AddSingleton<ILocalInstallationNotificationManager, LocalInstallationNotificationManager>();
            e.AddSingleton<ILocalInstallationNotifications, LocalInstallationNotifications>();
            // Registered by concrete type only, so it is resolved as DbCompatibilityLevelEnforcer
            // itself.
            e.AddSingleton<DbCompatibilityLevelEnforcer>();

            // The syncer's extension method adds its registrations at this point. Any service type
            // it registers again overrides the earlier registration for single resolves.
            e.RegisterSyncer();

            e.AddSingleton<IMultiregionManager, MultiregionManager>();
            e.AddSingleton<IAssetTypeManager, AssetTypeManager>();
            e.AddSingleton<IAssetStateManager, AssetStateManager>();
            // Adds every exported, non-abstract implementation of IAssetFieldStrategy from the
            // assembly that holds AssetTypeFieldStrategy as a separate singleton under that
            // interface. Consumers receive them all through IEnumerable<IAssetFieldStrategy>,
            // while a single resolve returns only the last one added.
            AddClientsFromAssembly(e, new[] { typeof(AssetTypeFieldStrategy).Assembly }, typeof(IAssetFieldStrategy));
            e.AddSingleton<VerifyAndUpdateAgentVersions, VerifyAndUpdateAgentVersions>();
            e.AddSingleton<ISystemPackageManager, SystemPackageManager>();
            e.AddSingleton<IPackageStepConditionManager, PackageStepConditionManager>();
            // Per-area Linux command validators. They sit apart from the orchestrator, commands
            // and parser groups above but are resolved the same way.
            e.AddSingleton<ISoftwareCommandsValidator, SoftwareCommandsValidator>();
            e.AddSingleton<IProcessorCommandsValidator, ProcessorCommandsValidator>();
            e.AddSingleton<IHardDiskCommandsValidator, HardDiskCommandsValidator>();
            e.AddSingleton<IOpticalDriveCommandsValidator, OpticalDriveCommandsValidator>();
            e.AddSingleton<ISoundCardCommandsValidator, SoundCardCommandsValidator>();
            e.AddSingleton<ISystemCommandsValidator, SystemCommandsValidator>();
            e.AddSingleton<IPciCardCommandsValidator, PciCardCommandsValidator>();
            e.AddSingleton<IFileInfoCommandsValidator, FileInfoCommandsValidator>();
            e.AddSingleton<IGraphicsCardCommandsValidator, GraphicsCardCommandsValidator>();
            e.AddSingleton<IUserCommandsValidator, UserCommandsValidator>();
            e.AddSingleton<IVolumeCommandsValidator, VolumeCommandsValidator>();
            e.AddSingleton<IGroupCommandsValidator, GroupCommandsValidator>();
            e.AddSingleton<ISnmpInterfaceManager, SnmpInterfaceManager>();
            e.AddSingleton<ILogonManager, LogonManager>();
            e.AddSingleton<ISshOrchestrator, SshOrchestrator>();
            e.AddSingleton<IDnsOrchestrator, DnsOrchestrator>();
            e.AddSingleton<IAssetNetworkManager, AssetNetworkManager>();
            e.AddSingleton<WindowsPrimaryMacAddressSelector>();
            e.AddSingleton<IFileImportManager, FileImportManager>();
            e.AddSingleton<ILapsClient, LapsClient>();
            e.AddSingleton<ILapsCredentialManager, LapsCredentialManager>();
            e.AddSingleton<IWebsiteClickManager, WebsiteClickManager>();

            e.AddSingleton<IUniTableManager, UniTableManager>();
            e.AddSingleton<IAutorunManager, AutorunManager>();
            e.AddSingleton<IAutorunUniManager, AutorunUniManager>();
            e.AddSingleton<IAutorunLocManager, AutorunLocManager>();
            e.AddSingleton<IBootConfigurationManager, BootConfigurationManager>();
            e.AddSingleton<IBootConfigurationUniManager, BootConfigurationUniManager>();
            e.AddSingleton<IFeatureManager, FeatureManager>();
            e.AddSingleton<IFeatureUniManager, FeatureUniManager>();
            e.AddSingleton<IGroupManager, GroupManager>();
            e.AddSingleton<IGroupUniManager, GroupUniManager>();
            e.AddSingleton<IQuickFixEngineeringManager, QuickFixEngineeringManager>();
            e.AddSingleton<IQuickFixEngineeringUniManager, QuickFixEngineeringUniManager>();
            e.AddSingleton<IQuickFixEngineeringInstalledByManager, QuickFixEngineeringInstalledByManager>();
            e.AddSingleton<IAssetServiceManager, AssetServiceManager>();
            e.AddSingleton<IAssetServiceUniManager, AssetServiceUniManager>();
            e.AddSingleton<IAssetServiceStartModeManager, AssetServiceStartModeManager>();
            e.AddSingleton<IAssetServiceStateManager, AssetServiceStateManager>();
            e.AddSingleton<IShareManager, ShareManager>();
            e.AddSingleton<IShareUniManager, ShareUniManager>();
            e.AddSingleton<PackageDeployer, PackageDeployer>();
            e.AddSingleton<MsGraphMailing, MsGraphMailing>();
            e.AddSingleton<MsGraphMailingAgent, MsGraphMailingAgent>();
            e.AddSingleton<ExcelUtils, ExcelUtils>();
            e.AddSingleton<PushAssetDataToCloudJob, PushAssetDataToCloudJob>();
            e.AddSingleton<IAMQDefinitionRepository, AMQDefinitionRepository>();
            // FileSystem from System.IO.Abstractions wraps the real file system. Consumers that
            // take IFileSystem can be handed a different implementation without code changes.
            e.AddSingleton<IFileSystem, FileSystem>();
            // A first ILicenseManager registration. The factory registration for the same
            // interface further down is added later, so it is what GetService<ILicenseManager>
            // returns. Resolving IEnumerable<ILicenseManager> yields both.
            e.AddSingleton<ILicenseManager, LicenseManager>();
            e.AddSingleton<IDuplicatesCleanup, DuplicatesCleanup>();
            e.AddSingleton<IAntivirusManager, AntivirusManager>();
            e.AddSingleton<IKeyboardLayoutRepository, KeyboardLayoutRepository>();
            e.AddSingleton<IKeyboardRepository, KeyboardRepository>();
            e.AddSingleton<ICleanupConfigurationManager, CleanupConfigurationManager>();
            e.AddSingleton<IOperatingSystemManager, OperatingSystemManager>();
            e.AddSingleton<IPepperRotator, PepperRotator>();
            e.AddSingleton<IWebUserRepository, WebUserRepository>();
            e.AddSingleton<IWebTabRepository, WebTabRepository>();
            e.AddSingleton<IWebTabControlRepository, WebTabControlRepository>();
            e.AddSingleton<IWebTabManager, WebTabManager>();

            // Concrete registration used by the agent scan queue types registered alongside it.
            e.AddSingleton<ProcessAgentQueue>();
            e.AddSingleton<IAgentScanQueueManager, PrineMex.Echo.AgentScanQueueManager>();

            // Register all cleanup implementations
            AddClientsFromAssembly(e, new[] { typeof(SoftwareManager).Assembly }, typeof(IUniCleanupManager));

            // [========= Repositories =========]

            Type baseRepositoryInterface = typeof(IRepository);
            // The TypeInfo values are cast to Type for the comparison. The check drops IRepository
            // itself and abstract classes, and interfaces too, because interfaces count as
            // abstract.
            var repositories = typeof(AssetRepository).Assembly.DefinedTypes
                .Where(z => baseRepositoryInterface != (Type)z && baseRepositoryInterface.IsAssignableFrom((Type)z) &&
                            !z.IsAbstract);

            // Compared by simple Name only, so an interface with either of these names is skipped
            // whatever its namespace.
            List<string> baseInterfaceNamesToIgnore = ["IRepository", "ICanRemoveOldAndUnlinked"];

            // Each concrete repository is registered under each of its own interfaces. For a class
            // FooRepository implementing IFooRepository, IRepository and IRepository<Foo>, only
            // IFooRepository is kept: IRepository is on the ignore list and IRepository<Foo> is a
            // constructed generic type.
            foreach (TypeInfo repository in repositories)
            {
                foreach (Type iface in repository.GetInterfaces().Where(r =>
                    // Don't include the generic interfaces
                    !r.IsConstructedGenericType && !baseInterfaceNamesToIgnore.Contains(r.Name)))
                {
                    // Each kept interface gets its own descriptor, so a repository with two kept
                    // interfaces becomes two separate singleton instances. If two repositories
                    // share an interface, the one added last answers single resolves, and that
                    // depends on the order in which reflection returns the types.
                    e.AddSingleton(iface, repository);
                }
            }

            // Message handlers are found by the same exported-type scan, in the assembly that
            // holds AssetMessageHandler, and can be resolved together as
            // IEnumerable<IMessageHandler>.
            AddClientsFromAssembly(e, new[] { typeof(AssetMessageHandler).Assembly }, typeof(IMessageHandler));

            // The factory runs at most once per provider because the registration is a singleton.
            // It is what creates the shared scan configuration, and IScanConfig, IPrivacyManager
            // and IPacketForwardingSettings all reach this object through it.
            e.AddSingleton<Config.ScanConfiguration>(services =>
            {
                // Returns the object cached by an earlier run, which matters when another provider
                // is built in the same process.
                if (scanConfiguration != null)
                {
                    return scanConfiguration;
                }

                // The connection string is read from configuration when registrations are made,
                // but it is only dereferenced here, on first resolve. If the "miletra" entry is
                // missing, registration still succeeds and this line throws a
                // NullReferenceException when the configuration is first requested.
                scanConfiguration = new Config.ScanConfiguration(
                    miletraConnectionString.ConnectionString, services);

                // The privacy manager is built after the configuration and given that
                // configuration. It is then attached to it, so both sides of the link exist before
                // the factory returns.
                PrivacyManager privacyManager = new PrivacyManager(services, scanConfiguration);
                scanConfiguration.PrivacyManager = privacyManager;

                return scanConfiguration;
            });
            // Forwards IScanConfig to the ScanConfiguration registration, so both names resolve to
            // one instance instead of two.
            e.AddSingleton<PrineMex.BL.IScanConfig>(_ => _.GetService<Config.ScanConfiguration>());
            // Reads PrivacyManager from the resolved configuration. The ScanConfiguration factory
            // always sets that property before it returns, so the value is the manager it created.
            e.AddSingleton<PrineMex.IBL.Privacy.IPrivacyManager>(_ =>
                _.GetRequiredService<PrineMex.BL.IScanConfig>().PrivacyManager);

            e.AddSingleton<ITsysIpLocations, TsysIPLocationsCache>();

            // LocalizedStrings.Whitelist() sits inside the lambda, so it runs on the first resolve
            // of this LicenseManager, not while registering. The provider itself is passed as the
            // second argument.
            e.AddSingleton(_ => new PrineMex.BL.Licenses.LicenseFactories.LicenseManager(LocalizedStrings.Whitelist(),
                _));

            // Makes ILicenseManager resolve to the same LicenseManager singleton as its concrete
            // registration above. Because this registration comes last, it is the one single
            // resolves of ILicenseManager return.
            e.AddSingleton<ILicenseManager>(_ =>
                _.GetRequiredService<PrineMex.BL.Licenses.LicenseFactories.LicenseManager>());

            // Both upgrade managers are registered by concrete type and resolved by class name.
            e.AddSingleton<PrineMex.UpgradeActions.UpgradeActionManager>();

            e.AddSingleton<UpgradeManager>();

            // Jobs are added last but still inside the try, so errors in AddJobs go through the
            // same logging.
            AddJobs(e);
        }
        catch (InvalidOperationException ioe)
        {
            // A type-load failure during the reflection scans surfaces here wrapped in an
            // InvalidOperationException. Its individual loader errors carry the detail, so each of
            // them is logged separately.
            if (ioe.InnerException is ReflectionTypeLoadException reflectionTypeLoadException)
            {
                // LoaderExceptions holds one entry per type that failed to load. Each one is
                // logged with its own message.
                foreach (Exception exception in reflectionTypeLoadException.LoaderExceptions)
                {
                    log.Error(exception.Message, exception);
                }
            }
            else
            {
                // For any other InvalidOperationException only the inner exception is logged. When
                // there is none, both the message and the exception passed to the logger are null.
                log.Error(ioe.InnerException?.Message, ioe.InnerException);
            }

            // The bare throw keeps the original stack trace. A rethrow from this catch block is
            // not caught again by the general catch below, so the error is logged once.
            throw;
        }
        catch (Exception erx)
        {
            // Any other exception is logged with a fixed message and then rethrown unchanged.
            log.Error($"Error instantiating DI Container", erx);
            throw;
        }
    }

    /// <summary>
    /// Registers every job by its concrete class as a singleton. Whatever runs the jobs must ask
    /// the container for each job class by name, because the jobs share no service interface here.
    /// </summary>
    private static void AddJobs(IServiceCollection e)
    {
        #region [========= Jobs =========]

        e.AddSingleton<IpMasterJob>();
        e.AddSingleton<AssetRadarJob>();
        e.AddSingleton<SyncNetworkInterfacesJob>();
        e.AddSingleton<SsdpDiscoveryJob>();
        e.AddSingleton<MdnsDiscoveryJob>();
        e.AddSingleton<ConfigRefreshJob>();
        e.AddSingleton<DispatchJob>();
        e.AddSingleton<GetScanFallBackFileJob>();
        e.AddSingleton<LsFallBackJob>();
        e.AddSingleton<ActiveScanJob>();
        e.AddSingleton<WorkgroupScanningJob>();
        e.AddSingleton<ServiceStatusJob>();
        e.AddSingleton<RescanAssetsJob>();
        e.AddSingleton<CleanUpJob>();
        e.AddSingleton<DeviceDiscoveryProcessingJob>();
        e.AddSingleton<AdsiScheduleJob>();
        e.AddSingleton<EventLogScheduleJob>();
        e.AddSingleton<UserScanningJob>();
        e.AddSingleton<WarrantyScanJob>();
        e.AddSingleton<ScanProgressJob>();
        e.AddSingleton<CreateDefaultPerformanceScanningTargetJob>();
        e.AddSingleton<CloudPrerequisitesJob>();
        e.AddSingleton<RecognitionPrerequisitesJob>();
        e.AddSingleton<RecognitionDispatchJob>();
        e.AddSingleton<RecognitionFillQueueJob>();
        e.AddSingleton<RecognitionNewInstallDispatchJob>();
        e.AddSingleton<WarrantyPrerequisitesJob>();
        e.AddSingleton<LdapConfigurationTestJob>();
        e.AddSingleton<RelayJob>();
        e.AddSingleton<AlignCloudInstallationDetailsJob>();
        e.AddSingleton<LecGetSiteInstallationsJob>();
        e.AddSingleton<DeploymentScheduleJob>();
        e.AddSingleton<DeploymentProcessJob>();
        e.AddSingleton<DeploymentDeployerJob>();
        e.AddSingleton<DeploymentWaitForDeployerJob>();
        e.AddSingleton<DeploymentScheduleStarterJob>();
        e.AddSingleton<MailProcessingJob>();
        e.AddSingleton<EventLogMailingJob>();
        e.AddSingleton<ReportMailingJob>();
        e.AddSingleton<EnablePushToCloudJob>();
        e.AddSingleton<ScanningQueueStatusJob>();
        e.AddSingleton<InstallationDataAndScanServerStatusJob>();
        e.AddSingleton<LecMessageHandlerJob>();
        e.AddSingleton<SetCloudDualModeJob>();
        e.AddSingleton<CloudEncryptionJob>();
        e.AddSingleton<SyncEchoConfigurationJob>();
        e.AddSingleton<SynchronizeEchoAssetsJob>();
        e.AddSingleton<AzureScanningJob>();
        e.AddSingleton<IntuneScanningJob>();
        e.AddSingleton<IntuneV2ScanningJob>();
        e.AddSingleton<Office365ScanningJob>();
        e.AddSingleton<Office365V2ScanningJob>();
        e.AddSingleton<AzureAdScanningJob>();
        e.AddSingleton<AwsScanningJob>();
        e.AddSingleton<ChromeOsScanningJob>();
        e.AddSingleton<SccmScanningJob>();
        e.AddSingleton<VMwareWorkspaceOneUemScanningJob>();
        e.AddSingleton<PerformanceCounterScanningJob>();
        e.AddSingleton<MetricsJob>();
        e.AddSingleton<NotificationsJob>();
        e.AddSingleton<FileImportJob>();
        e.AddSingleton<LogThreadsJob>();
        e.AddSingleton<UpdateDeviceCatalogDataJob>();
        e.AddSingleton<ExtendedDisplayScanningJob>();
        e.AddSingleton<UpdateCatalogSoftwareDataJob>();
        e.AddSingleton<RiskInsightsJob>();
        // These three jobs are written out with the Service.Jobs namespace to pick them out by
        // full name.
        e.AddSingleton<Service.Jobs.DuplicateCleanupJob>();
        e.AddSingleton<Service.Jobs.ProcessAgentScanningQueueJob>();
        e.AddSingleton<Service.Jobs.QueueAgentScansFromDiskJob>();
        e.AddSingleton<ResyncDataToCloudJob>();
        e.AddSingleton<PepperRotationJob>();
        e.AddSingleton<NetworkDiscoveryMigrationProgressJob>();
        e.AddSingleton<HpWarrantyJob>();
        e.AddSingleton<DellWarrantyJob>();

        #endregion
    }

    /// <summary>
    /// Adds each exported, non-abstract implementation of the given interface in each assembly as
    /// its own singleton under that interface. The parameter holds a Type despite its name. An
    /// assembly with no matches adds nothing, and an empty assembly list adds nothing at all.
    /// </summary>
    private static void AddClientsFromAssembly(IServiceCollection e, IEnumerable<Assembly> assemblies, Type interfaceName)
    {
        foreach (Assembly assembly in assemblies)
        {
            // Every matching type becomes a separate descriptor for the same service type.
            // Consumers get all of them through IEnumerable of that interface, and a single
            // resolve returns the one added last.
            GetImplementations(assembly, interfaceName)
                .ForEach(type => e.AddSingleton(interfaceName, type));
        }
    }

    private static IEnumerable<Type> GetImplementations(Assembly assembly, Type interfaceName)
    {
        // GetExportedTypes returns only public types visible outside the assembly.
        // IsAssignableFrom accepts classes that implement the interface or derive from the type.
        // The interface itself and abstract types are filtered out.
        return assembly
            .GetExportedTypes()
            .Where(z => interfaceName != z && interfaceName.IsAssignableFrom(z) && !z.IsAbstract);
    }

    /// <summary>
    /// Service-locator access for code that is not built by the container. It works only after
    /// SetServiceProvider has stored a provider.
    /// </summary>
    public static TService GetInstance<TService>()
        where TService : class
    {
        try
        {
            // GetService returns null when TService is not registered, so callers get null rather
            // than an exception for missing registrations. Exceptions thrown while building the
            // service still propagate.
            return serviceProvider.GetService<TService>();
        }
        catch (Exception e)
        {
            // Logs the short type name together with the failure, then rethrows the exception
            // unchanged to the caller.
            log.Error($"Error creating instance for {typeof(TService).Name}", e);
            throw;
        }
    }

    /// <summary>
    /// Stores the built provider for GetInstance and GetServiceProvider. A later call replaces it,
    /// but the cached scan configuration stays the one created first.
    /// </summary>
    public static void SetServiceProvider(IServiceProvider serviceProvider)
    {
        DiContainer.serviceProvider = serviceProvider;
    }

    /// <summary>
    /// Exposes the stored provider to this assembly. It is null until SetServiceProvider has run.
    /// </summary>
    internal static IServiceProvider GetServiceProvider()
    {
        return serviceProvider;
    }
}
