/*
 * Starts and stops the service. StartSweeper sets up telemetry and then runs one long, ordered
 * startup on a single database connection: it connects with retries, upgrades the schema, checks
 * the compatibility level, loads the licence and configuration, runs first-run and agent setup,
 * and finally queues the local computer and registers the background jobs. Most steps read what
 * earlier steps wrote into the static ScanConfig, DB.Instance or the database, so their order
 * matters. Many steps catch and log their own errors, and a StopTriggeredException is rethrown to
 * the host. StopService cancels the token source and restores normal database access in parallel,
 * and Dispose releases the token source.
 */
using log4net;
using Miletra.EF.Toolkit;
using Miletra.FeatureToggles;
using Miletra.PassiveScanning;
using Miletra.Protocols.Smb.SMB2;
using Miletra.Protocols.Smb.SMB2.Authentication;
using Miletra.Protocols.Smb.SMB2.FileStore;
using Miletra.Protocols.Smb.SMB2.Messages;
using Miletra.Scanning;
using Miletra.Scanning.Helper;
using Miletra.Scanning.ScanningTargetLogic;
using PrineMex.BL;
using PrineMex.BL.Helper;
using PrineMex.BL.Jobs;
using PrineMex.BL.Licenses.Counters;
using PrineMex.Cli.Utils.Writers;
using PrineMex.DL;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Infrastructure.Repositories;
using PrineMex.DL.Infrastructure.Repositories.Operations;
using PrineMex.DL.Infrastructure.Repositories.Queries;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.IBL.Configuration;
using PrineMex.IBL.Echo;
using PrineMex.IBL.Inventory;
using PrineMex.IBL.Privacy;
using PrineMex.IBL.Recognition;
using PrineMex.IDL;
using PrineMex.ISA;
using PrineMex.LECServiceAgent.BL.Jobs;
using PrineMex.LECServiceAgent.Domain.Ec2Instances;
using PrineMex.LECServiceAgent.Domain.Lec.Requests;
using PrineMex.LECServiceAgent.Interfaces.ApiModels.MigrateToNetworkDiscovery;
using PrineMex.LECServiceAgent.Interfaces.BL;
using PrineMex.Logging;
using PrineMex.Sa;
using PrineMex.SA.Domain;
using PrineMex.SA.Query;
using PrineMex.Syncer.IO;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.ConfigSection.Network;
using PrineMex.Utilities.ConfigSection.Scanning;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.ExtensionMethods;
using PrineMex.Utilities.IO;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.PrineMexLifetime;
using PrineMex.Utilities.Monitoring;
using PrineMex.Utilities.Security;
using PrineMex.Utilities.Sql;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Telemetry;
using Miletra.VCenterScanning.Domain;
using PrineMex;
using PrineMex.BaseClasses;
using PrineMex.Config;
using PrineMex.Helper;
using PrineMex.Interfaces;
using PrineMex.Jobs;
using PrineMex.Jobs.Deployments;
using PrineMex.UpgradeActions;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Rebex;
using Rebex.Security.Cryptography;
using Service.Jobs;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.DirectoryServices;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using static PrineMex.UpgradeActions.VerifyAndUpdateAgentVersions;
using IsolationLevel = System.Data.IsolationLevel;

internal sealed partial class ServiceStart : IServiceStart, IDisposable
{
    /// <summary>
    /// Lowest database compatibility level that ApplyCompatibilityLevel accepts. A level read below
    /// it is logged as an error together with the ALTER DATABASE statement that raises it to this
    /// value; for example, a level of 120 produces an error that names 130.
    /// </summary>
    private const int MinimumCompatibilityLevel = 130;

    /// <summary>
    /// Static and set by every constructor call, so the most recently constructed instance decides
    /// which scan progress manager other code reaches through ServiceStart.ScanProgress.
    /// TryQueueLocalMachine queues the local computer through it.
    /// </summary>
    public static IScanProgressManager ScanProgress;
    /// <summary>
    /// The constructor replaces it with a new, empty dictionary. Keys compare under the invariant
    /// culture ignoring case, so "ABC" and "abc" map to one entry.
    /// </summary>
    public static ConcurrentDictionary<string, string> CaseInsensitiveCache;
    /// <summary>
    /// Shared configuration that the startup steps read and write. It is assigned in the
    /// constructor, and several static helpers here read it without a null check, so they rely on
    /// an instance having been built first.
    /// </summary>
    public static ScanConfiguration ScanConfig;
    /// <summary>
    /// Built with the days, hours, minutes, seconds overload, so it is 100 seconds (1 min 40 s).
    /// TryStartLocalDbService waits this long for the local database service to reach Running.
    /// </summary>
    private readonly TimeSpan _timeout = new TimeSpan(0, 0, 0, 100);
    /// <summary>
    /// Cancelled by TryStopCancellationTokenSource during StopService and disposed in Dispose. It
    /// is separate from the token the host passes to StartSweeper.
    /// </summary>
    private readonly CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
    private readonly IThreadListManager _threadListManager;
    private readonly IActiveDirectory _activeAdscanning;
    private readonly IWmiScanningManager _adhocWmiScanningManager;
    private readonly IAssetCleanup _assetCleanup;
    private readonly IDateTimeService _dateTimeService;
    private readonly ISystemConfig _systemConfig;
    private readonly IEchoRelayConfigManagerFactory _echoRelayConfigManagerFactory;
    private readonly IEchoGroupManager _echoGroupManager;
    private readonly IAsServerManager _asServerManager;
    private readonly PrineMex.Utilities.Jobs.IJobRunner _jobRunner;
    private readonly IFirstRunManager _firstRunManager;
    private readonly ICloudApiManager _cloudApiManager;
    private readonly ICloudSyncStatusManager _cloudSyncStatusManager;
    private readonly UpgradeActionManager _upgradeActionManager;
    private readonly IAssetFactory _assetFactory;
    private readonly IPrivacyManager _privacyManager;
    private readonly VerifyAndUpdateAgentVersions _verifyAndUpdateAgentVersions;
    private readonly ISystemConfigRepository _systemConfigRepository;
    private readonly UpgradeManager _upgradeManager;
    private readonly IInitialPushManager _initialPushManager;
    private readonly ICleanupConfigurationManager _cleanupConfigurationManager;
    private readonly System.IServiceProvider _serviceProvider;
    private readonly IMuiCacheManager _muiCacheManager;
    private readonly ISystemUpdateRepository _systemUpdateSubscribers;

    /// <summary>
    /// Starts a thread-pool task that constructs a database context and disposes it at once, so any
    /// one-time work that building a context triggers happens off the thread that first touches
    /// ServiceStart. The task is discarded, so an exception inside it is not observed here.
    /// </summary>
    static ServiceStart()
    {
        _ = Task.Factory.StartNew(() =>
        {
            using (DatabaseContext dbContext = new DatabaseContext(
                       122,
                       ".cctor",
                       "C:\\Users\\circleci\\project\\Service\\ServiceStart.cs"))
            {
            }
        });
    }

    /// <summary>
    /// Resolves each dependency with GetRequiredService, which throws when a service is not
    /// registered, so a missing registration fails construction rather than startup. It also
    /// overwrites the static ScanConfig and ScanProgress and resets CaseInsensitiveCache.
    /// </summary>
    public ServiceStart(System.IServiceProvider e)
    {
        _serviceProvider = e ?? throw new ArgumentNullException("serviceProvider");
        ScanConfig = e.GetRequiredService<ScanConfiguration>();
        _threadListManager = e.GetRequiredService<IThreadListManager>();
        ScanProgress = e.GetRequiredService<IScanProgressManager>();
        CaseInsensitiveCache = new ConcurrentDictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        _echoRelayConfigManagerFactory = e.GetRequiredService<IEchoRelayConfigManagerFactory>();
        _echoGroupManager = e.GetRequiredService<IEchoGroupManager>();
        _asServerManager = e.GetRequiredService<IAsServerManager>();
        _activeAdscanning = e.GetRequiredService<IActiveDirectory>();
        _adhocWmiScanningManager = e.GetRequiredService<IWmiScanningManager>();
        _assetCleanup = e.GetRequiredService<IAssetCleanup>();
        _dateTimeService = e.GetRequiredService<IDateTimeService>();
        _systemConfig = e.GetRequiredService<ISystemConfig>();
        _jobRunner = e.GetRequiredService<PrineMex.Utilities.Jobs.IJobRunner>();
        _firstRunManager = e.GetRequiredService<IFirstRunManager>();
        _cloudApiManager = e.GetRequiredService<ICloudApiManager>();
        _cloudSyncStatusManager = e.GetRequiredService<ICloudSyncStatusManager>();
        _upgradeActionManager = e.GetRequiredService<UpgradeActionManager>();
        _assetFactory = e.GetRequiredService<IAssetFactory>();
        _privacyManager = e.GetRequiredService<IPrivacyManager>();
        _verifyAndUpdateAgentVersions = e.GetRequiredService<VerifyAndUpdateAgentVersions>();
        _systemConfigRepository = e.GetRequiredService<ISystemConfigRepository>();
        _upgradeManager = e.GetRequiredService<UpgradeManager>();
        _initialPushManager = e.GetRequiredService<IInitialPushManager>();
        _cleanupConfigurationManager = e.GetRequiredService<ICleanupConfigurationManager>();
        _muiCacheManager = e.GetRequiredService<IMuiCacheManager>();
        _systemUpdateSubscribers = e.GetRequiredService<ISystemUpdateRepository>();
    }

    /// <summary>
    /// Host entry point. It hands the host's cancellation token to the lifetime helper and starts
    /// telemetry when the monitoring toggle is on. It then runs the startup sequence inside a
    /// telemetry activity named StartSweeper, so StartSweeperInternal can tag that activity.
    /// </summary>
    public Task StartSweeper(CancellationToken cancellationToken)
    {
        // Taken from the executing assembly's version. It becomes ScanConfig.ServiceVersion and
        // the telemetry version, and it is null when the assembly has no version.
        string appVersion = Assembly.GetExecutingAssembly().GetName().Version?.ToString();
        PrineMexLifetime.SetToken(cancellationToken);

        // Telemetry is initialised only when the monitoring toggle is on.
        // ApplyTelemetryEnabledSetting can close it again once the database privacy setting is
        // known.
        if (FeatureTogglesProvider.IsMonitoringEnabled)
        {
            try
            {
                Logger.LogSection(LogSection.MAIN_PROGRAM_SERVICESTART, LogLevel.Info, "Initialize telemetry");

                // Uses the assembly version plus the collector host, port and source name from the
                // monitoring settings. An exception is logged as an error and startup continues
                // without telemetry.
                Telemetry.Instance.Init(
                    appVersion,
                    MonitoringSettings.CollectorHost,
                    MonitoringSettings.CollectorPort,
                    MonitoringSettings.CollectorSourceName);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.MAIN_PROGRAM_SERVICESTART, LogLevel.Error, "Could not set up monitoring: " + ex.Message);
            }
        }

        // The activity handed to the lambda is passed on so startup can add the install key and
        // licence status tags. StartSweeperInternal does all its work synchronously and returns a
        // completed task.
        return Telemetry.Instance.Execute(async activity =>
        {
            await StartSweeperInternal(appVersion, activity, cancellationToken);
        }, null, false, "StartSweeper");
    }

    /// <summary>
    /// Runs the whole startup on the calling thread against one connection and then returns a
    /// completed task. Each step depends on state left by earlier steps, so reordering steps can
    /// break later ones. Any exception other than StopTriggeredException is logged at Info and ends
    /// startup early without starting jobs, yet the method still returns normally.
    /// </summary>
    private Task StartSweeperInternal(string appVersion, Activity activity, CancellationToken cancellationToken)
    {
        try
        {
            // Sets the invariant culture on this thread, so the numbers and dates formatted into
            // the log lines and SQL text below do not follow the machine's regional settings.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            // Four independent startup chores run on background tasks while the database work
            // proceeds. They are awaited only at Task.WaitAll, just before jobs start. A failure
            // in any of them surfaces there as an AggregateException, which the outer catch logs,
            // and the job runner is then not started.
            Task[] tasks = new[]
                               {
                                   Task.Factory.StartNew(
                                       () => _muiCacheManager.TryGetValue(
                                                 string.Empty,
                                                 out string cachedValue),
                                       cancellationToken),
                                   Task.Factory.StartNew(ScanningInitializer.Initialize, cancellationToken),
                                   Task.Factory.StartNew(
                                       () => FeatureTogglesProvider.LogFeatureTogglesEnabledOrDisabledByUser(Logger.Info),
                                       cancellationToken),
                                   Task.Factory.StartNew(
                                       () =>
                                           {
                                               // Only the exact value "1" writes the documentation
                                               // file. A missing key compares as null and is
                                               // skipped.
                                               if (ConfigurationManager.AppSettings["GenerateFeatureTogglesDocumentation"]
                                                   == "1")
                                               {
                                                   SaveFeatureTogglesDocumentation();
                                               }
                                           },
                                       cancellationToken),
                               };

            // Reads TLS and app-settings configuration into ScanConfig, including ThisServer,
            // which later queries filter on. This runs before ScanConfig.ConnectionString is used
            // below.
            ConfigureConnectionSettings();

            ScanConfig.ServiceVersion = appVersion;

            // The builder parses the configured string once. The enriched copy becomes the shared
            // connection string, while the builder itself is reused to open the startup
            // connection.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ScanConfig.ConnectionString);
            DB.Instance.ConnectionString = DB.EnrichConnectionString(builder.ConnectionString);
            // True for data sources that start with "(localdb)" in any letter case. Try3Times uses
            // this flag to choose between starting the local database service and sleeping between
            // attempts, so it must be set before that call.
            DB.Instance.IsLocalDb = builder.DataSource.StartsWith("(localdb)", StringComparison.InvariantCultureIgnoreCase);

            Logger.LogSection(LogSection.MAIN_PROGRAM_SERVICESTART, LogLevel.Info, "Connecting to database");
            // Set after DB.Instance.ConnectionString was assigned, so the 30-second connect
            // timeout applies only to this startup connection. That connection is opened from the
            // builder's string, which does not include the enrichment applied above.
            builder.ConnectTimeout = 30;
            IDbConnection conn = DB.Instance.NewDbConnection(
                builder.ConnectionString,
                208,
                "StartSweeperInternal",
                "C:\\Users\\circleci\\project\\Service\\ServiceStart.cs");

            // After three failed attempts the process exits with code 0, so the rest of startup
            // never runs without a database.
            if (!Try3Times(conn))
            {
                Logger.Info("Service stopped");
                Environment.Exit(0);
            }

            // First check of the privacy setting, made as soon as the connection is open so that
            // telemetry stops early when metrics are disallowed. The check is repeated after the
            // schema upgrade below.
            ApplyTelemetryEnabledSetting(conn);

            // The date service is reset and installed as the shared instance before
            // GetDatabaseDateTime is called a few lines further down.
            _dateTimeService.Reset();
            DateTimeServiceHelper.SetInstance(_dateTimeService);

            Logger.LogSection(LogSection.MAIN_PROGRAM_SERVICESTART, LogLevel.Info, "Creating import folder");
            // CreateDirectory does nothing when the folder already exists, so this step can run on
            // every restart.
            Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "import"));

            Logger.LogSection(LogSection.MAIN_PROGRAM_SERVICESTART, LogLevel.Info, "Getting local IP address");
            // Fills ScanConfig.LocalIpAddresses and the default start and end of the IP range. The
            // event subscription below repeats this whenever the machine's addresses change.
            GetLocalIpAddresses();

            NetworkChange.NetworkAddressChanged += OnNetworkAddressChanged;

            // Points the DataDirectory substitution value at a SQLDATA folder beside the
            // executable's folder. The path is joined with backslash separators.
            var pathToDataFiles = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\..\SQLDATA";
            AppDomain.CurrentDomain.SetData("DataDirectory", pathToDataFiles);
            Logger.LogSection(
                LogSection.MAIN_PROGRAM_SERVICESTART,
                LogLevel.Info,
                "SQL data path: " + pathToDataFiles);

            Logger.LogSection(LogSection.MAIN_PROGRAM_SERVICESTART, LogLevel.Info, "Getting domain info");
            _activeAdscanning.GetCurrentDomainInformation(LogSection.MAIN_PROGRAM_SERVICESTART);

            // A fixed schema version is recorded in the in-memory system config before the upgrade
            // runs. LastUpdateCheck uses the database clock, not the local one.
            _systemConfig.Schemaversion = 1500;
            _systemConfig.LastUpdateCheck = _dateTimeService.GetDatabaseDateTime();

            // Version, engine and compatibility level are stored in ScanConfig and DatabaseContext
            // before UpdateDatabase runs. The enforcer runs only after the upgrade and cleanup,
            // and its outcome decides at the end of startup whether scanning jobs start.
            SetSqlServerVersion(conn);
            UpdateDatabase(conn);
            _assetCleanup.RemoveObsoleteData(conn);
            EnforceSqlServerCompatibilityLevel(conn);
            // Checked again after the upgrade. Close only runs while telemetry is still
            // initialised, so telemetry already closed at the first check is not closed twice.
            ApplyTelemetryEnabledSetting(conn);

            //Sets Install key here
            Telemetry.Instance.AddDefaultTag("InstallKey", ScanConfig.TsysConfig.Config.AssetState);
            activity?.SetTag("InstallKey", ScanConfig.TsysConfig.Config.AssetState);

            // Runs after UpdateDatabase, so when the QA setting asks for a stop, the upgrade
            // scripts have already been applied. The exception it throws is the one the outer
            // catch rethrows.
            ExitIfTriggeredByQa();

            TryResetCloudDatabaseTriggers();

            // The licence cache is rebuilt and then refreshed with a DateTime of zero ticks and
            // the install status. That status is read from the system config through a short-lived
            // context on the same connection.
            ScanConfig.LicenseCache = ScanConfig.BuildLicenseCache();
            int installStatus;

            // The context wraps the startup connection and is disposed before the licence refresh
            // uses the plain connection.
            using (DatabaseContext dbContext = new DatabaseContext(conn))
            {
                installStatus = (int)_systemConfigRepository.GetConfig(dbContext).InstallStatus;
            }

            ScanConfig.LicenseCache.RefreshLicense(
                new DateTime(0L),
                conn,
                installStatus,
                LocalizedStrings.Whitelist());
            // Tags the activity with the licence status, or with "None" when the cache holds no
            // licence.
            activity?.AddTag("LicenseStatus", ScanConfig.LicenseCache.HasLicense ? ScanConfig.LicenseCache.LicenseStatus.ToString() : "None");

            // Captured before RunFirstrunIfNeeded, so it describes the state at start. A missing
            // config or FirstRun value counts as first run not done: null becomes true through ??,
            // and the negation gives false. The value feeds SyncInitialInterfaces and the
            // licence-manager start below.
            bool firstRunDone = !(ScanConfig.TsysConfig?.Config?.FirstRun ?? true);

            ServerConfigSync.SyncServerConfig(ScanConfig, conn);

            SyncInitialInterfaces(conn, firstRunDone);

            _upgradeActionManager.HandleUpgrade();

            TryToImportLecConnectionDetails();
            ScanConfig.UpdateInstallationMode(conn, DB.Instance);

            Logger.LogSection(LogSection.MAIN_PROGRAM_SERVICESTART, LogLevel.Info, "Loading config");

            ScanConfig.InitCredentialEncryption(conn, DB.Instance);
            // Credential encryption is initialised before the first Refresh. Refresh runs a second
            // time near the end of startup, after the password change and the cloud updates.
            ScanConfig.Refresh(conn, DB.Instance, _dateTimeService);

            _upgradeManager.BackfillCompanyName(conn);

            _privacyManager.FixWebServerTypeForSmartInstall(ScanConfig.IsNewInstall, conn);

            // First-run data is added only in the default installation mode while first run is
            // pending. In other cases the method only logs.
            RunFirstrunIfNeeded();

            _verifyAndUpdateAgentVersions.Execute(conn);

            // Creates the relay and default group only when no relay configuration exists yet. A
            // restart that finds an existing relay adds nothing.
            InitLsAgentData(conn);

            // These four calls load last-scanned events, uptimes and the OS list into ScanConfig
            // and reset the processed counter. They run before any job is registered.
            ScanConfig.InitLastScannedEvents(conn, DB.Instance);
            ScanConfig.InitLastScannedUptimes(conn, DB.Instance);
            ScanConfig.InitTsysOsList(conn, DB.Instance);
            ScanConfig.ResetTotalProcessed();

            // Counts the scanning servers. The count decides whether ChangeDefaultPassword acts (0
            // or 1 servers) and appears in the startup log line.
            int amountOfServers = Utils.FixDbNull<int>(DB.Instance.ExecuteScalar(conn, "SELECT COUNT(1) FROM tsysASServers"));

            // Passed by ref because the method can close this connection and hand back a new one
            // built from the changed connection string. Every later step, and the final close, use
            // whatever connection it leaves.
            ChangeDefaultPassword(amountOfServers, ref conn);

            PasswordChanger.EncryptConnectionString();

            // Runs after the password change, so it works on the connection that
            // ChangeDefaultPassword left in conn.
            _assetCleanup.ClearStaleData(conn);

            // Copies this server's uplink device threshold from config only when the database
            // holds no value yet.
            UpdateNumberOfDevicesToSetInterfaceAsUplink(conn);

            // Returns at once when no cloud configuration exists for ScanConfig.ThisServer.
            UpdateAgentDataOnCloud(conn);

            // Reads the cloud site's cleanup rule settings and stores them as BlockInOnPrem flags.
            // It is skipped when the feature toggle is off or no cloud configuration exists.
            SetNetworkDiscoveryMigrationBlockInOnPrem(cancellationToken, conn);

            LogStartupInformation(amountOfServers, conn);

            // Rebuilds the cleanup configuration for the server name set in ReadAppSettings.
            _cleanupConfigurationManager.ReCreateAndSaveCleanupConfiguration(ScanConfig.ThisServer);

            // Second refresh, after the password change and the agent, cloud and cleanup
            // configuration work, so ScanConfig reflects what those steps wrote.
            ScanConfig.Refresh(conn, DB.Instance, _dateTimeService);

            CacheExtendedDisplaysIfEnabled();

            // Checks for weak ciphers while the startup connection is still open; the connection
            // is closed just below.
            new CipherManager(_dateTimeService).CheckForWeakCiphers(conn);

            // Nothing after this point uses conn. It may be the replacement connection created in
            // ChangeDefaultPassword.
            DB.Instance.CloseConn(conn);
            conn.Dispose();

            // Runs only on a first start in InventoryAnalyzer mode. It runs on a background task,
            // so startup does not wait for it.
            if (!firstRunDone && ScanConfig.TsysConfig.Config.InstallationMode == InstallationMode.InventoryAnalyzer)
            {
                _ = Task.Factory.StartNew(StartLicenseManagerServiceFromDpa, cancellationToken);
            }

            // Logs when the machine enforces FIPS-only algorithms, then turns the crypto helper's
            // FIPS-only flag off in either case.
            SetAllowOnlyFipsAlgorithmsToDisabled();

            Logger.LogSection(LogSection.MAIN_PROGRAM_SERVICESTART, LogLevel.Info, "Starting threads");

            // Waits for the four early tasks. If the host cancels the token first, WaitAll throws
            // OperationCanceledException, which the outer catch logs, and jobs are then not
            // started.
            Task.WaitAll(tasks, cancellationToken);

            // When the enforcer reports scanning as blocked, no local scan is queued and no jobs
            // are registered. The error is logged and startup otherwise completes.
            DbCompatibilityLevelEnforcer dbCompatibilityLevelEnforcer = DiContainer.GetInstance<DbCompatibilityLevelEnforcer>();
            if (dbCompatibilityLevelEnforcer.ScanningBlocked)
            {
                Logger.Error(
                    "Scanning jobs were not started because the database compatibility level is below the supported minimum. " +
                    "Resolve the database compatibility level and restart the Prinemex.");
            }
            else
            {
                // Queues the local computer ahead of job registration.
                TryQueueLocalMachine();

                // Jobs are registered on a background task. GetJobDefinitions is lazy, so its
                // toggles and app settings are read while AddJobs enumerates it. Any exception,
                // including one from resolving a job, is logged at Info.
                _ = Task.Factory.StartNew(
                    () =>
                        {
                            try
                            {
                                _jobRunner.AddJobs(GetJobDefinitions(_serviceProvider));
                            }
                            catch (Exception ex)
                            {
                                Logger.Info(ex, "Error starting jobs");
                            }
                        },
                    cancellationToken);
            }
            Logger.LogSection(
                LogSection.MAIN_PROGRAM_SERVICESTART,
                LogLevel.Info,
                "Service started successfully");
        }
        catch (StopTriggeredException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // Startup errors are logged at Info only, and the method still returns a completed
            // task.
            Logger.Info(ex, "Error during start service");
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Recreates the cloud triggers when the app setting is "1". It then writes "0" back to the
    /// executable's config file and reloads the section, so a later start does not repeat the reset
    /// unless the setting is put back to "1". Errors are logged and startup continues.
    /// </summary>
    private void TryResetCloudDatabaseTriggers()
    {
        try
        {
            if (ConfigurationManager.AppSettings["ResetCloudDatabaseTriggers"] == "1")
            {
                Logger.Info("ResetCloudDatabaseTriggers is set to 1. Checking the database triggers.");
                _upgradeManager.RecreateCloudTriggers(true);

                Logger.Info("Setting appsetting ResetCloudDatabaseTriggers to 0.");
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                KeyValueConfigurationCollection appSettings = config.AppSettings.Settings;

                // Only an existing key is updated. Save with Modified writes just the changed
                // values, and RefreshSection makes the next AppSettings read return "0".
                if (appSettings["ResetCloudDatabaseTriggers"] != null)
                {
                    appSettings["ResetCloudDatabaseTriggers"].Value = "0";
                    config.Save(ConfigurationSaveMode.Modified);
                    ConfigurationManager.RefreshSection(config.AppSettings.SectionInformation.Name);
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error("Error resetting cloud database triggers", ex);
        }
    }

    /// <summary>
    /// The FIPS check only affects logging; the flag is set to false either way, and a failure to
    /// set it is logged and ignored.
    /// </summary>
    private static void SetAllowOnlyFipsAlgorithmsToDisabled()
    {
        if (CryptoConfig.AllowOnlyFipsAlgorithms)
        {
            Logger.Info("FIPS compliance is enabled on this server");
        }

        try
        {
            CryptoHelper.UseFipsAlgorithmsOnly = false;
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "Error during UseFipsAlgorithmsOnly in service start");
        }
    }

    /// <summary>
    /// Runs only when a cloud configuration exists for this server. It refreshes stored
    /// credentials, aligns journal sync and installation details, and pushes a changed FQDN, all in
    /// one try, so the first failure skips the remaining calls and is logged.
    /// </summary>
    private void UpdateAgentDataOnCloud(IDbConnection connection)
    {
        CloudConfiguration cloudConfiguration = _cloudApiManager.GetCloudConfiguration(ScanConfig.ThisServer);

        if (cloudConfiguration == null)
        {
            return;
        }

        try
        {
            _cloudApiManager.CheckIfNewCredentialsAreAvailableAndSaveOrUpdate(cloudConfiguration);

            _cloudSyncStatusManager.AlignJournalSyncSettings(cloudConfiguration, null);

            _cloudSyncStatusManager.AlignInstallationDetails(cloudConfiguration, null);

            _cloudSyncStatusManager.SyncFqdnToCloudIfChangedForSyncServer(cloudConfiguration);
        }
        catch (Exception ex)
        {
            Logger.Error(
                $"Checking for new aws settings, retrieving license token or syncing FQDN changes upon service restart failed.",
                ex);
        }
    }

    /// <summary>
    /// Closes telemetry when it is running and the privacy manager reports metrics as not allowed
    /// for this database. When telemetry was never initialised, &amp;&amp; short-circuits and the
    /// privacy check is skipped.
    /// </summary>
    private void ApplyTelemetryEnabledSetting(IDbConnection conn)
    {
        if (Telemetry.Instance.IsInitialized && !_privacyManager.AllowsMetrics(conn))
        {
            Logger.LogSection(
                LogSection.MAIN_PROGRAM_SERVICESTART,
                LogLevel.Info,
                "Stop telemetry: metrics are disabled by the user");
            Telemetry.Instance.Close();
        }
    }

    /// <summary>
    /// Writes FeatureToggles.json beside the executing assembly and runs on one of the early
    /// background tasks. A missing directory or a write failure is only logged.
    /// </summary>
    private void SaveFeatureTogglesDocumentation()
    {
        string executingAssemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        if (string.IsNullOrWhiteSpace(executingAssemblyDirectory))
        {
            Logger.Info(
                "Cannot save the Feature Toggles documentation file: executing assembly not found in method "
                + "GenerateFeatureTogglesDocumentation of class ServiceStart.");
            return;
        }

        try
        {
            string results = FeatureTogglesProvider.GetAsJson();

            File.WriteAllText(Path.Combine(executingAssemblyDirectory, "FeatureToggles.json"), results);

            Logger.Info(
                $"Saved the Feature Toggles documentation file to '{executingAssemblyDirectory}'.");
        }
        catch (Exception ex)
        {
            Logger.Error(
                $"Cannot write the Feature Toggles documentation file to '{executingAssemblyDirectory}'.",
                ex);
        }
    }

    /// <summary>
    /// Builds three log parts (service, database, licence), writes them to the log and stores them
    /// as a thread-status record in the database. It first deletes this server's older error rows.
    /// </summary>
    private void LogStartupInformation(int amountOfServers, IDbConnection conn)
    {
        double serviceUtcDifference = _dateTimeService.GetCurrentServiceAndUtcTimeDifference();
        double databaseUtcDifference = _dateTimeService.GetDatabaseAndUtcTimeDifference();
        InstallationMode installationMode = ScanConfig.TsysConfig.Config.InstallationMode;
        DateTime? migrationStarted = ScanConfig.TsysConfig.Config.MigrateToNetworkDiscovery;

        // Present only while a migration date is set, formatted as "Migration started: yyyy-MM-dd
        // HH:mm:ss, ". The trailing ", " lets it sit in front of the time part.
        string migrationInfo = migrationStarted.HasValue
                                   ? "Migration started: " + migrationStarted.Value.ToString("yyyy-MM-dd HH:mm:ss") + ", "
                                   : string.Empty;

        // The user is the Windows identity name on Windows and Environment.UserName elsewhere. The
        // service's UTC offset is appended after "Time: UTC" through AddSignToInputValue.
        string serviceInfo =
            $"Started {ScanConfig.ThisServer}{(ScanConfig.ModeDebug ? " DEBUG MODE " : " ")}v{ScanConfig.ServiceVersion} "
            + $"by {(OperatingSystem.IsWindows() ? WindowsIdentity.GetCurrent().Name : Environment.UserName)}, Port {ScanConfig.ListenPort}, {ScanConfig.ComputerThreads} Threads, "
            + $"{ScanConfig.IpScanThreads} IP Threads, {amountOfServers} Scanning Servers, "
            + $"Installation Mode: {EnumHelper.GetDescription(installationMode)}, "
            + migrationInfo
            + "Time: UTC"
            + StringHelpers.AddSignToInputValue(serviceUtcDifference);

        // Filled only inside the try below, so on failure it may hold just the prefix by the time
        // the time part is added.
        StringBuilder databaseInfo = new StringBuilder("Database: ");
        string licenseInfo = "License: " + ScanConfig.LicenseCache.License.ToString();

        // Any failure in this block is ignored, so the database part may stop partway, for example
        // after the edition, and the error cleanup may not have run. The time part is still
        // appended below.
        try
        {
            // Removes this server's tsyserrors rows that are older than the date condition built
            // from -1. The server name is embedded in the SQL text, so single quotes are doubled;
            // for example, ab'c becomes ab''c.
            DB.Instance.ExecuteDelete(
                "tsyserrors",
                "Errorid",
                $"added < {ScanConfig.SqlRepository.GetCurrentDateCondition(-1)} AND Scanserver = '{ScanConfig.ThisServer?.Replace("'", "''")}'",
                conn);

            // Read with as string, so a non-string result leaves edition null, which prints as
            // nothing.
            string edition = DB.Instance.ExecuteScalar(conn, "SELECT SERVERPROPERTY('Edition') AS [Edition]") as string;
            databaseInfo.Append(
                $"{SqlUtils.GetSqlServerVersion(ScanConfig.SqlServerVersionFull)} (version: {ScanConfig.SqlServerVersionFull}) {edition}");

            // Shows whichever level EnforceSqlServerCompatibilityLevel or the earlier read stored
            // last.
            if (!string.IsNullOrEmpty(ScanConfig.SqlServerCompatibility))
            {
                databaseInfo.Append($" (compatibility level: {ScanConfig.SqlServerCompatibility})");
            }

            // Shows the data source from ScanConfig's connection string, which
            // ChangeDefaultPassword may have rewritten.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ScanConfig.ConnectionString);
            databaseInfo.Append($": {builder.DataSource}");

            // SpaceUsed counts 8 KB pages, so dividing by 128.0 gives megabytes. For example,
            // 12800 pages give 100 MB, printed rounded to two decimals.
            double usedSpace = Utils.FixDbNull<double>(
                DB.Instance.ExecuteScalar(
                    conn,
                    "SELECT CAST(SUM (FILEPROPERTY(name, 'SpaceUsed')/128.0) AS FLOAT) AS 'Used' FROM sys.database_files"));
            databaseInfo.Append($", {Math.Round(usedSpace, 2)} MB used");
        }
        catch
        {
        }

        // The licensed asset count is added only when a licence exists. Unlike the block above, an
        // exception from counting is not caught here.
        if (ScanConfig.LicenseCache.HasLicense)
        {
            licenseInfo += ", " + new LicensedAssetCounter().Count(conn) + " licensed assets";
        }

        databaseInfo.Append($", time: UTC{StringHelpers.AddSignToInputValue(databaseUtcDifference)}");

        Logger.Info(serviceInfo);
        Logger.Info(_adhocWmiScanningManager.GetLocalOSandSPVersionAsString());

        // The framework version line is logged only when one was found.
        string frameworkVersion = GetProcessVersionByName();
        if (!string.IsNullOrEmpty(frameworkVersion))
        {
            Logger.Info(".NET Framework version: " + frameworkVersion);
        }

        Logger.Info(databaseInfo.ToString());
        Logger.Info(licenseInfo);

        // The same three parts, joined by "; ", are stored as a ThreadStatus record for this
        // server.
        DbLogging.LogToDB(
            ScanningErrorType.ThreadStatus,
            serviceInfo + "; " + databaseInfo + "; " + licenseInfo,
            ScanConfig.ThisServer);
    }

    /// <summary>
    /// Schema upgrade sequence: optional extra debug fields, the SQL Server upgrade, gated
    /// migrations, an optional re-run of the latest script, the one-shot auto-update settings, then
    /// table initialisation and a TsysConfig update. Errors are not caught here, so any of them
    /// ends startup in the outer catch.
    /// </summary>
    private void UpdateDatabase(IDbConnection conn)
    {
        if (ScanConfig.WWWHeaders)
        {
            // Extra debug fields are created only when WWW-HEADERS was "1".
            ExtraDebugInfoEx.CreateDbFields(conn, DB.Instance);
        }

        Logger.LogSection(LogSection.MAIN_PROGRAM_SERVICESTART, LogLevel.Info, "Updating database");
        _upgradeManager.UpgradeSqlServer(conn);
        UpgradeManager.RunGatedMigrations(conn);

        // Only a value that parses as boolean true re-runs the script. A missing key falls back to
        // "false", and text that is not a boolean counts as false.
        if (bool.TryParse(ConfigurationReader.GetStringSetting("RerunLatestUpgradeScript", "false"), out bool rerunLatestUpgradeScript)
            && rerunLatestUpgradeScript)
        {
            UpgradeManager.RerunLatestUpgradeScript(conn);
        }

        PrepareDatabase(conn);

        Logger.LogSection(LogSection.MAIN_PROGRAM_SERVICESTART, LogLevel.Info, "Initiating and cleaning tables");
        // Tables are initialised and TsysConfig is updated last, after all schema changes.
        ScanConfig.InitDatabase(conn, DB.Instance);
        ScanConfig.TsysConfig.Update(conn);
    }

    /// <summary>
    /// Resets the version to 0 and the engine to Unknown first, so a failing query leaves those
    /// known values. SqlServerVersionFull keeps whatever it held before. Errors are logged, and the
    /// full version is logged either way.
    /// </summary>
    private static void SetSqlServerVersion(IDbConnection conn)
    {
        try
        {
            ScanConfig.SqlServerVersion = 0;
            ScanConfig.SqlServerEngine = SqlServerEngines.Unknown;

            using (DataTable versionTable = DB.Instance.ExecuteDataset(
                       conn,
                       "SELECT SERVERPROPERTY('ProductVersion') AS [Version], SERVERPROPERTY ('EngineEdition') AS EngineEdition"))
            {
                // With no row, the version stays 0 and the engine stays Unknown.
                if (versionTable.Rows.Count > 0)
                {
                    // Keeps the full string and parses the part before the first dot as the major
                    // version. For example, "15.0.2000.5" stores 15, while a first part that is
                    // not numeric leaves 0.
                    string fullVersion = versionTable.Rows[0][0].ToString();

                    if (!string.IsNullOrWhiteSpace(fullVersion))
                    {
                        ScanConfig.SqlServerVersionFull = fullVersion;
                        string[] versionParts = fullVersion.Split('.');

                        if (versionParts.Length != 0 && int.TryParse(versionParts[0], out int majorVersion))
                        {
                            ScanConfig.SqlServerVersion = majorVersion;
                        }
                    }

                    // The second column is cast directly to the engine enum. An exception here,
                    // such as one from a NULL value, jumps to the catch and skips the
                    // compatibility read below.
                    ScanConfig.SqlServerEngine = (SqlServerEngines)versionTable.Rows[0][1];
                }
            }

            ReadSqlServerCompatibilityLevel(conn);
        }
        catch (Exception ex)
        {
            Logger.Error("Error during set sql server version", ex);
        }

        Logger.LogSection(
            LogSection.MAIN_PROGRAM_SERVICESTART,
            LogLevel.Info,
            "SQL Server version: " + ScanConfig.SqlServerVersionFull);
    }

    /// <summary>
    /// Stores the level read from sys.databases in ScanConfig and DatabaseContext, before the
    /// upgrade. Nothing is stored when no row or no integer comes back.
    /// </summary>
    private static void ReadSqlServerCompatibilityLevel(IDbConnection conn)
    {
        if (!TryGetCompatibilityLevel(conn, out int compatibilityLevel, out string databaseName))
        {
            return;
        }

        ApplyCompatibilityLevel(compatibilityLevel, databaseName);
    }

    /// <summary>
    /// Runs after the upgrade and cleanup. It asks the enforcer to act on the current level,
    /// passing the database name, the local-database flag, the major version and the engine, and
    /// stores the level the enforcer returns. Failures are logged. The enforcer's ScanningBlocked
    /// flag is read again at the end of startup.
    /// </summary>
    private static void EnforceSqlServerCompatibilityLevel(IDbConnection conn)
    {
        try
        {
            if (!TryGetCompatibilityLevel(conn, out int compatibilityLevel, out string databaseName))
            {
                return;
            }

            // The enforcer receives 0 and the engine enum's default when ScanConfig is null.
            int enforcedLevel = DiContainer.GetInstance<DbCompatibilityLevelEnforcer>().Enforce(
                compatibilityLevel,
                databaseName,
                DB.Instance.IsLocalDb,
                ScanConfig?.SqlServerVersion ?? 0,
                ScanConfig?.SqlServerEngine ?? default(SqlServerEngines),
                conn);

            if (ScanConfig != null)
            {
                ScanConfig.SqlServerCompatibility = enforcedLevel.ToString();
            }
        }
        catch (Exception ex)
        {
            Logger.Error("Error during enforce sql server compatibility level", ex);
        }
    }

    /// <summary>
    /// Looks up this database's compatibility level by name, passing the name as a parameter.
    /// Returns false with a level of 0 when no row matches or the value is not an integer; for
    /// example, 150 parses and returns true.
    /// </summary>
    private static bool TryGetCompatibilityLevel(IDbConnection conn, out int compatibilityLevel, out string databaseName)
    {
        compatibilityLevel = 0;
        // The name comes from the shared connection string's initial catalog, not from conn, so
        // the level is looked up for that catalog even if conn points elsewhere.
        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(DB.Instance.ConnectionString);
        databaseName = builder.InitialCatalog;

        DbParameter databaseNameParameter = DB.Instance.NewDBParameter("@dbName", databaseName);
        object result = DB.Instance.ExecuteScalar(
            conn,
            "SELECT compatibility_level FROM sys.databases WHERE name = @dbName",
            new IDbDataParameter[] { databaseNameParameter });

        // No matching row returns null here, and the false result leaves ScanConfig unchanged.
        if (result == null)
        {
            return false;
        }

        // DBNull prints as an empty string, which fails to parse and logs a warning.
        if (!int.TryParse(result.ToString(), out compatibilityLevel))
        {
            Logger.Warn($"Invalid SQL Server compatibility level value: {result}");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Also reachable from other types in the assembly. A level below MinimumCompatibilityLevel is
    /// only logged as an error with the statement that raises it; startup is not stopped here.
    /// </summary>
    internal static void ApplyCompatibilityLevel(int compatibilityLevel, string databaseName)
    {
        if (ScanConfig != null)
        {
            ScanConfig.SqlServerCompatibility = compatibilityLevel.ToString();
        }

        // DatabaseContext receives the level even when it is below the minimum.
        DatabaseContext.CompatibilityLevel = compatibilityLevel;

        if (compatibilityLevel < MinimumCompatibilityLevel)
        {
            Logger.Error(
                $"SQL Server database compatibility level {compatibilityLevel} is below the minimum required level {MinimumCompatibilityLevel}. "
                + $"Please update the database compatibility level: ALTER DATABASE [{databaseName}] SET COMPATIBILITY_LEVEL = {MinimumCompatibilityLevel}");
        }
    }

    /// <summary>
    /// Adds TLS 1.1 and 1.2 to whatever protocols are already enabled by OR-ing the flags. It then
    /// checks for a custom connection string and reads the app settings into ScanConfig.
    /// </summary>
    private static void ConfigureConnectionSettings()
    {
        try
        {
            // An exception here is logged, and startup continues with the protocols already set.
            System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "Error during setting security protocol in setup scan config");
        }

        CustomConnection.CheckCustomConnectionString(ScanConfig);
        ReadAppSettings();
    }

    /// <summary>
    /// Copies app.config values into the static ScanConfig. Flags become true only for the exact
    /// value "1". Other values leave the current value, and a read error sets false.
    /// </summary>
    private static void ReadAppSettings()
    {
        SetFlagFromAppSetting("debug", value => ScanConfig.ModeDebug = value);

        // The logger's debug switch follows the flag read just above.
        Logger.IsInDebugMode = ScanConfig.ModeDebug;
        // GetIntSetting with a default of 0 means a missing key leaves both auto-update switches
        // off; only 1 turns them on.
        ScanConfig.DisableAutoUpdate = ConfigurationReader.GetIntSetting("DisableAutoUpdate", 0) == 1;
        ScanConfig.EnableAutoUpdate = ConfigurationReader.GetIntSetting("EnableAutoUpdate", 0) == 1;

        try
        {
            // A missing key reads as "0", so NoGCCollect defaults to false. A failing read sets it
            // to true.
            ScanConfig.NoGCCollect = (ConfigurationManager.AppSettings["NoGCCollect"] ?? "0") == "1";
        }
        catch
        {
            ScanConfig.NoGCCollect = true;
        }

        try
        {
            // A missing key reads as "1", so WaitForPendingFinalizers defaults to true, and a
            // failing read also sets true.
            ScanConfig.WaitForPendingFinalizers = (ConfigurationManager.AppSettings["WaitForPendingFinalizers"] ?? "1") == "1";
        }
        catch
        {
            ScanConfig.WaitForPendingFinalizers = true;
        }

        SetFlagFromAppSetting("WWW-HEADERS", value => ScanConfig.WWWHeaders = value);
        SetFlagFromAppSetting("ShowQueueStatus", value => ScanConfig.ShowQueueStatus = value);
        SetFlagFromAppSetting("DisableScanQueue", value => ScanConfig.DisableScanQueue = value);
        SetFlagFromAppSetting("EnableServicePortOnHttp", value => ScanConfig.EnableServicePortOnHttp = value);
        SetFlagFromAppSetting("UseCustomSSLCertificate", value => ScanConfig.UseCustomSSLCertificate = value);

        SetTextFromAppSetting("CertificateThumbPrint", value => ScanConfig.CertificateThumbPrint = value);
        SetTextFromAppSetting("CertificateHashAlgorithm", value => ScanConfig.CertificateHashAlgorithm = value);

        Logger.LogSection(
            LogSection.MAIN_PROGRAM_SERVICESTART,
            LogLevel.Info,
            "Service is " + (ScanConfig.ModeDebug ? "" : "NOT ") + "in debug mode");

        try
        {
            // Lowercased invariant machine name; for example, SCAN-01 becomes scan-01. Later SQL
            // filters and the cleanup configuration use this value.
            ScanConfig.ThisServer = Environment.MachineName.ToLowerInvariant();
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "Error setting this server in scan config during process app config");
        }

        Logger.LogSection(LogSection.MAIN_PROGRAM_SERVICESTART, LogLevel.Info, "Server name: " + ScanConfig.ThisServer);

        try
        {
            Logger.LogSection(
                LogSection.MAIN_PROGRAM_SERVICESTART,
                LogLevel.Info,
                "Server has a " + (Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit") + " operating system.");
        }
        catch (Exception ex)
        {
            Logger.Info(ex, (string)null);
        }

        try
        {
            // Sets the flag only to true, for OS major version 6 or later. A lower version leaves
            // it as it was.
            if (Environment.OSVersion.Version.Major > 5)
            {
                ScanConfig.ScanServerIsVistaOrLater = true;
            }
        }
        catch (Exception ex)
        {
            Logger.Info(ex, "Error setting scan server vista or later in process app config");
        }

        // Defaults to "1" when ServerID is missing. It forms the last part of the local asset's
        // unique key in TryQueueLocalMachine.
        ScanConfig.SiteId = ConfigurationManager.AppSettings["ServerID"] ?? "1";
    }

    /// <summary>
    /// Sets true only when the setting is exactly "1". A missing setting or any other value leaves
    /// the target unchanged, and an exception from reading sets false.
    /// </summary>
    private static void SetFlagFromAppSetting(string key, Action<bool> setFlag)
    {
        try
        {
            if (ConfigurationManager.AppSettings[key] == "1")
            {
                setFlag(true);
            }
        }
        catch
        {
            setFlag(false);
        }
    }

    /// <summary>
    /// Sets the text only when the setting is not null, empty or whitespace; otherwise the current
    /// value stays. An exception sets an empty string.
    /// </summary>
    private static void SetTextFromAppSetting(string key, Action<string> setText)
    {
        try
        {
            if (!string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings[key]))
            {
                setText(ConfigurationManager.AppSettings[key]);
            }
        }
        catch
        {
            setText(string.Empty);
        }
    }

    /// <summary>
    /// First interface sync, told whether first run was already done. Errors are logged only at
    /// debug level, and startup continues.
    /// </summary>
    private static void SyncInitialInterfaces(IDbConnection conn, bool firstRunDone)
    {
        try
        {
            DiContainer.GetInstance<IAssetRadarManager>().SyncInterfaces(conn, firstRunDone);
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "Error during first sync of initial network interfaces");
        }
    }

    /// <summary>
    /// Keeps the value already stored in the database. Otherwise it writes the config value, which
    /// defaults to 4; for example, a stored 6 stays 6, while a missing value becomes the setting or
    /// 4.
    /// </summary>
    private void UpdateNumberOfDevicesToSetInterfaceAsUplink(IDbConnection conn)
    {
        try
        {
            // The context wraps the startup connection and is disposed in finally, even when the
            // lookup or the update throws.
            DatabaseContext dbContext = new DatabaseContext(conn);

            try
            {
                AsServer thisServer = this._asServerManager.GetAsServerByName(
                    ScanConfig.ThisServer,
                    dbContext);

                int configFileNumberOfDevices =
                    ConfigurationReader.GetIntSetting("NumberOfDevicesToSetInterfaceAsUplink", 4);

                if (!thisServer.NumberOfDevicesToSetInterfaceAsUplink.HasValue)
                {
                    thisServer.NumberOfDevicesToSetInterfaceAsUplink = configFileNumberOfDevices;
                    this._asServerManager.UpdateAsServer(thisServer, dbContext);
                }
            }
            finally
            {
                dbContext.Dispose();
            }
        }
        catch (Exception ex)
        {
            Logger.Error("Error updating database with config data", ex);
        }
    }

    /// <summary>
    /// Applies the one-shot auto-update switches. Each set switch is written to the database, and
    /// its key is then reset to "0" in the executable's config file so the next start does not
    /// apply it again. When both are set, both run, disable first and then enable, so the enable
    /// call is the last one written.
    /// </summary>
    private void PrepareDatabase(IDbConnection conn)
    {
        if (ScanConfig.DisableAutoUpdate)
        {
            _upgradeManager.SetAutoUpdateType(!ScanConfig.DisableAutoUpdate, conn);
            Configuration autoUpdateConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            autoUpdateConfig.AppSettings.Settings["DisableAutoUpdate"].Value = "0";
            autoUpdateConfig.Save(ConfigurationSaveMode.Modified);
            ScanConfig.DisableAutoUpdate = false;
        }

        if (ScanConfig.EnableAutoUpdate)
        {
            _upgradeManager.SetAutoUpdateType(ScanConfig.EnableAutoUpdate, conn);
            Configuration autoUpdateConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            autoUpdateConfig.AppSettings.Settings["EnableAutoUpdate"].Value = "0";
            autoUpdateConfig.Save(ConfigurationSaveMode.Modified);
            ScanConfig.DisableAutoUpdate = false;
        }
    }

    /// <summary>
    /// Derives BlockInOnPrem flags from the cloud site's cleanup rules. Each rule set not reported
    /// as enabled, with null counting as disabled, adds its flag; for example, enabled asset rules
    /// and null user rules give UserCleanUpRules only. Skipped when the toggle is off, no cloud
    /// configuration exists or the site response has errors. Other errors are logged.
    /// </summary>
    private void SetNetworkDiscoveryMigrationBlockInOnPrem(CancellationToken cancellationToken, IDbConnection conn)
    {
        try
        {
            if (!FeatureTogglesProvider.IsBlockInOnPremEnabled)
            {
                return;
            }

            CloudConfiguration cloudConfiguration = _cloudApiManager.GetCloudConfiguration(ScanConfig.ThisServer);

            if (cloudConfiguration == null)
            {
                return;
            }

            CleanUpRulesConfig cleanUpRulesConfig = _cloudApiManager.SiteConfig(cloudConfiguration, cancellationToken);

            if (cleanUpRulesConfig.ErrorMessages.Any())
            {
                return;
            }

            BlockInOnPrem blockInOnPrem = BlockInOnPrem.None;

            if (!cleanUpRulesConfig.AssetCleanUpRulesEnabled.GetValueOrDefault())
            {
                blockInOnPrem |= BlockInOnPrem.AssetCleanUpRules;
            }

            if (!cleanUpRulesConfig.UserCleanUpRulesEnabled.GetValueOrDefault())
            {
                blockInOnPrem |= BlockInOnPrem.UserCleanUpRules;
            }

            SetNetworkDiscoveryMigrationBlockInOnPrem((int)blockInOnPrem, conn);
        }
        catch (Exception ex)
        {
            Logger.Error("Error setting BlockInOnPrem", ex);
        }
    }

    /// <summary>
    /// Writes only when a cloud configuration is cached and the value differs from the stored one.
    /// It then refreshes the cached system-update items for the enum's default value and
    /// MigrateToNetworkDiscovery. The context is disposed in finally.
    /// </summary>
    private void SetNetworkDiscoveryMigrationBlockInOnPrem(int value, IDbConnection connection)
    {
        if (ScanConfig.CloudConfigurationCache?.Config != null
            && ScanConfig.TsysConfig.Config.BlockInOnPrem != (BlockInOnPrem)value)
        {
            DatabaseContext dbContext = new DatabaseContext(connection);

            try
            {
                _systemConfigRepository.SetBlockInOnPrem(value, dbContext);
                _systemUpdateSubscribers.UpdateCacheItems(
                    dbContext,
                    new[] { default(SystemUpdate), SystemUpdate.MigrateToNetworkDiscovery });
                Logger.Debug(
                    $"Set BlockInOnPrem to {value}, during service start");
            }
            finally
            {
                dbContext.Dispose();
            }
        }
    }

    /// <summary>
    /// Throws StopTriggeredException when QATriggerFail is ScriptsOnly or
    /// ScriptsOnlyIncludingDevelopmentScripts. Any other value, or none, lets startup continue.
    /// </summary>
    private static void ExitIfTriggeredByQa()
    {
        string qaTriggerFail = ConfigurationManager.AppSettings["QATriggerFail"];

        if (qaTriggerFail != null
            && (qaTriggerFail == "ScriptsOnly" || qaTriggerFail == "ScriptsOnlyIncludingDevelopmentScripts"))
        {
            Logger.Info("Stop triggered by QA");
            throw new StopTriggeredException("Stop after UpgradeScripts");
        }
    }

    /// <summary>
    /// Runs only with the productivity displays toggle on. Caching runs on the startup thread, and
    /// its duration is logged in milliseconds.
    /// </summary>
    private void CacheExtendedDisplaysIfEnabled()
    {
        if (FeatureTogglesProvider.IsProductivityDisplaysEnabled)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();

            ScanConfig.CacheExtendedDisplays();

            stopwatch.Stop();
            Logger.LogSection(
                LogSection.MAIN_PROGRAM_SERVICESTART,
                LogLevel.Info,
                $"Extended display data cached in {stopwatch.ElapsedMilliseconds} ms");

            Logger.LogSection(
                LogSection.MAIN_PROGRAM_SERVICESTART,
                LogLevel.Info,
                $"Extended display data cached.");
        }
    }

    /// <summary>
    /// Acts only when zero or one scanning server is registered. The changer can rewrite the
    /// connection string, which is stored back in ScanConfig, and a new connection is built from
    /// it. A true result also resets the shared database context factory.
    /// </summary>
    private static void ChangeDefaultPassword(int amountOfServers, ref IDbConnection conn)
    {
        if (amountOfServers == 0 || amountOfServers == 1)
        {
            string strConn = ScanConfig.ConnectionString;
            bool result = PasswordChanger.ChangeDefaultPassword(
                ref conn,
                ref strConn,
                ScanConfig.LicenseCache,
                ScanConfig.TsysConfig.Config.InstallStatus,
                LocalizedStrings.Whitelist());

            // Whatever string the changer left, changed or not, replaces the configured one.
            ScanConfig.ConnectionString = strConn;

            // close connection so that we are definitely connected to the right database
            DB.Instance.CloseConn(conn);

            // A fresh connection is built from the stored string in both outcomes, and the
            // caller's conn now refers to it.
            conn = DB.Instance.NewDbConnection(
                ScanConfig.ConnectionString,
                1597,
                "ChangeDefaultPassword",
                "C:\\Users\\circleci\\project\\Service\\ServiceStart.cs");

            if (result)
            {
                DiContainer.GetInstance<IResettableDbContextFactory>().Reset();
            }
        }
    }

    /// <summary>
    /// First run happens only in the default installation mode when FirstRun is true or unknown.
    /// For example, InventoryAnalyzer mode, or FirstRun set to false, only logs both values.
    /// </summary>
    private void RunFirstrunIfNeeded()
    {
        if (ScanConfig.TsysConfig?.Config?.InstallationMode == InstallationMode.Default
            && (ScanConfig.TsysConfig?.Config?.FirstRun ?? true))
        {
            RunFirstRun();
        }
        else
        {
            Logger.LogSection(
                LogSection.MAIN_PROGRAM_SERVICESTART,
                LogLevel.Info,
                $"No firstrun. InstallationMode: {ScanConfig.TsysConfig?.Config?.InstallationMode}, FirstRun: {ScanConfig.TsysConfig?.Config?.FirstRun}");
        }
    }

    /// <summary>
    /// Cancels the instance token source. An exception is logged at Info, so StopService keeps
    /// going.
    /// </summary>
    private void TryStopCancellationTokenSource()
    {
        try
        {
            cancellationTokenSource.Cancel();
        }
        catch (Exception ex)
        {
            Logger.LogSection(
                LogSection.MAIN_PROGRAM_SERVICESTART,
                LogLevel.Info,
                "Error stopping HTTP listener thread: " + ex.Message);
        }
    }

    /// <summary>
    /// Stops the service and then closes telemetry. StopService logs errors from its tasks rather
    /// than rethrowing them, so Close still runs after them.
    /// </summary>
    public async Task StopSweeper(CancellationToken cancellationToken)
    {
        await StopService(cancellationToken);

        Telemetry.Instance.Close();
    }

    /// <summary>
    /// Logs the stop to the database and can dump thread information. It then cancels the token
    /// source and restores database access on two thread-pool tasks in parallel. Errors from either
    /// task, including cancellation when the host's token is already cancelled, are logged instead
    /// of thrown.
    /// </summary>
    public async Task StopService(CancellationToken cancellationToken)
    {
        DbLogging.LogToDB(
            ScanningErrorType.ThreadStatus,
            "Stopping service",
            ScanConfig.ThisServer);

        // Uses the invariant culture on the stopping thread, as startup does.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

        // Thread information is dumped only with the scan-queue thread logging toggle on, before
        // anything is cancelled.
        if (FeatureTogglesProvider.IsScanQueueStuckLogThreadsEnabled)
        {
            ThreadLogger.LogThreadInfo(_threadListManager);
        }

        Task[] tasks = new Task[2];

        tasks[0] = Task.Run(TryStopCancellationTokenSource, cancellationToken);
        tasks[1] = Task.Run(ResetDatabaseAccess, cancellationToken);

        try
        {
            await Task.WhenAll(tasks);
        }
        catch (Exception ex)
        {
            Logger.Error("Error stopping service", ex);
        }
    }

    /// <summary>
    /// Returns the database to normal use. When sys.databases shows single-user access (user_access
    /// 1), the database is switched to MULTI_USER, and when it is read-only, to READ_WRITE. It then
    /// removes this server's rows from tsysCurrentScans.
    /// </summary>
    private static void ResetDatabaseAccess()
    {
        string databaseName = new SqlConnectionStringBuilder(DB.Instance.ConnectionString).InitialCatalog;
        // The name goes inside brackets in ALTER DATABASE, where it cannot be passed as a
        // parameter, so each closing bracket is doubled; for example, a]b becomes [a]]b].
        string escapedDatabaseName = databaseName.Replace("]", "]]");

        string sql = "DECLARE @UserAcces TINYINT, @IsReadOnly BIT;\r\n"
                     + "SELECT @UserAcces = user_access, @IsReadOnly = is_read_only FROM sys.databases WHERE name = @dbName;\r\n"
                     + "IF (@UserAcces = 1)\r\n"
                     + "BEGIN\r\n"
                     + $"ALTER DATABASE [{escapedDatabaseName}] SET MULTI_USER;\r\n"
                     + "END\r\n"
                     + "IF (@IsReadOnly = 1)\r\n"
                     + "BEGIN\r\n"
                     + $"ALTER DATABASE [{escapedDatabaseName}] SET READ_WRITE WITH NO_WAIT;\r\n"
                     + "END";

        // The raw database name is passed as @dbName for the sys.databases lookup, while the ALTER
        // statements use the escaped name.
        DB.Instance.ExecuteNonQuery(
            sql,
            new IDbDataParameter[] { DB.Instance.NewDBParameter("@dbName", databaseName) });
        DB.Instance.ExecuteNonQuery(
            "delete from tsysCurrentScans where scanserver=@scanserver",
            new IDbDataParameter[] { DB.Instance.NewDBParameter("@scanserver", ScanConfig.ThisServer) });
    }

    /// <summary>
    /// Subscribed in StartSweeperInternal. It runs whenever the system reports an address change
    /// and rebuilds the list under the same lock.
    /// </summary>
    private static void OnNetworkAddressChanged(object sender, EventArgs e)
    {
        GetLocalIpAddresses();
    }

    /// <summary>
    /// Rebuilds ScanConfig.LocalIpAddresses under LockLocalIpAddresses from interfaces that are up
    /// and not described as loopback, keeping IPv4 addresses only. The first such address also sets
    /// the default scan range and interface name. Errors are logged at debug level and can leave
    /// the list partly filled.
    /// </summary>
    private static void GetLocalIpAddresses()
    {
        try
        {
            // The lock keeps one clear-and-refill from interleaving with another, such as one
            // started from OnNetworkAddressChanged.
            lock (ScanConfig.LockLocalIpAddresses)
            {
                ScanConfig.LocalIpAddresses.Clear();

                // Tracks whether the default range has been set during this rebuild. When no up
                // IPv4 interface exists, StartIpRange, EndIpRange and InterfaceName keep their
                // earlier values.
                var interfacesProcessed = false;

                foreach (System.Net.NetworkInformation.NetworkInterface networkInterface in
                    System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                {
                    // Skip interfaces that are not fully operational or are loopback interfaces
                    if (networkInterface.OperationalStatus != OperationalStatus.Up
                        || networkInterface.Description.Contains(
                            "loopback",
                            StringComparison.InvariantCultureIgnoreCase))
                    {
                        continue;
                    }

                    foreach (UnicastIPAddressInformation unicastAddress in networkInterface.GetIPProperties()
                                 .UnicastAddresses)
                    {
                        // Only process IPv4 addresses
                        if (unicastAddress.Address.AddressFamily != AddressFamily.InterNetwork)
                        {
                            continue;
                        }

                        // Every IPv4 address of an up interface is added with its mask, including
                        // addresses after the first.
                        var currentIpv4AndMask = new Ipv4AndMask(
                            unicastAddress.Address,
                            unicastAddress.IPv4Mask);

                        ScanConfig.LocalIpAddresses.Add(currentIpv4AndMask);

                        // Keep the old behavior: the first IPv4 interface is used to build the initial range.
                        if (interfacesProcessed)
                        {
                            continue;
                        }

                        var networkAddress = IPAddressExtensions.GetNetworkAddress(
                            currentIpv4AndMask.Ipv4Address,
                            currentIpv4AndMask.SubnetMask);
                        var broadcastAddress = IPAddressExtensions.GetBroadcastAddress(
                            currentIpv4AndMask.Ipv4Address,
                            currentIpv4AndMask.SubnetMask);

                        // The range starts one above the network number and ends one below the
                        // broadcast number, so both of those addresses are left out. With a 24-bit
                        // mask the block holds 256 numbers, leaving the 254 between them.
                        uint ipAddressValue = IPAddressExtensions.IPAddressToNumber(networkAddress) + 1;
                        uint ipAddressValue2 = IPAddressExtensions.IPAddressToNumber(broadcastAddress) - 1;

                        ScanConfig.StartIpRange = IPAddressExtensions.NumberToIPAddress(ipAddressValue);
                        ScanConfig.EndIpRange = IPAddressExtensions.NumberToIPAddress(ipAddressValue2);
                        ScanConfig.InterfaceName = networkInterface.Name;

                        interfacesProcessed = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "Error during get local IP addresses");
        }
    }

    /// <summary>
    /// Lazy list of jobs for the job runner, each resolved from the service provider as it is
    /// enumerated. Most optional groups are added when their app setting is missing or "1", so "0"
    /// or any other value turns them off. isItJsonMigration drops the jobs listed under its checks.
    /// </summary>
    private static IEnumerable<IJobDefinition> GetJobDefinitions(System.IServiceProvider serviceProvider)
    {
        // True when the cloud migration toggle is on and a migration start date is stored. It then
        // leaves out asset radar, interface sync, disk-queued agent scans, echo sync, file import,
        // both warranty jobs and device discovery processing.
        bool isItJsonMigration = FeatureTogglesProvider.IsMigrateToCloudEnabled
                                 && ScanConfig.TsysConfig.Config.MigrateToNetworkDiscovery.HasValue;

        // Resolved with GetService; each job is produced in this order as the runner enumerates
        // the list.
        yield return serviceProvider.GetService<IpMasterJob>();

        if (!isItJsonMigration)
        {
            yield return serviceProvider.GetService<AssetRadarJob>();
            yield return serviceProvider.GetService<SyncNetworkInterfacesJob>();
        }

        yield return serviceProvider.GetService<SsdpDiscoveryJob>();

        // Added only when MdnsDiscoveryJob reports itself enabled.
        if (MdnsDiscoveryJob.IsEnabled())
        {
            yield return serviceProvider.GetService<MdnsDiscoveryJob>();
        }

        yield return serviceProvider.GetService<ConfigRefreshJob>();
        yield return serviceProvider.GetService<DispatchJob>();
        yield return serviceProvider.GetService<ProcessAgentScanningQueueJob>();

        if (!isItJsonMigration)
        {
            yield return serviceProvider.GetService<QueueAgentScansFromDiskJob>();
        }

        yield return serviceProvider.GetService<GetScanFallBackFileJob>();
        yield return serviceProvider.GetService<LsFallBackJob>();
        yield return serviceProvider.GetService<ActiveScanJob>();
        yield return serviceProvider.GetService<WorkgroupScanningJob>();
        yield return serviceProvider.GetService<ServiceStatusJob>();
        yield return serviceProvider.GetService<RescanAssetsJob>();
        yield return serviceProvider.GetService<CleanUpJob>();
        yield return serviceProvider.GetService<AdsiScheduleJob>();
        yield return serviceProvider.GetService<EventLogScheduleJob>();
        yield return serviceProvider.GetService<UserScanningJob>();
        yield return serviceProvider.GetService<WarrantyScanJob>();
        yield return serviceProvider.GetService<ScanProgressJob>();
        yield return serviceProvider.GetService<CreateDefaultPerformanceScanningTargetJob>();
        yield return serviceProvider.GetService<CloudPrerequisitesJob>();
        yield return serviceProvider.GetService<RecognitionPrerequisitesJob>();
        yield return serviceProvider.GetService<RecognitionDispatchJob>();
        yield return serviceProvider.GetService<RecognitionFillQueueJob>();
        yield return serviceProvider.GetService<RecognitionNewInstallDispatchJob>();
        yield return serviceProvider.GetService<WarrantyPrerequisitesJob>();
        yield return serviceProvider.GetService<LdapConfigurationTestJob>();
        yield return serviceProvider.GetService<RelayJob>();

        yield return serviceProvider.GetService<AlignCloudInstallationDetailsJob>();
        yield return serviceProvider.GetService<LecGetSiteInstallationsJob>();

        yield return serviceProvider.GetService<PepperRotationJob>();

        // Unlike the groups below, this job needs the setting to be exactly "0"; a missing key
        // leaves it out.
        if (System.Configuration.ConfigurationManager.AppSettings["SoftwareAndSoftwareHistoryCleanUpDisabled"]
            == "0")
        {
            yield return serviceProvider.GetService<DuplicateCleanupJob>();
        }

        // A missing key or "1" adds all five deployment jobs. The same missing-or-"1" rule applies
        // to the mailing and push-to-cloud groups and to the scanning groups below.
        if (System.Configuration.ConfigurationManager.AppSettings["RunDeploymentJobs"]
            == null
            || System.Configuration.ConfigurationManager.AppSettings["RunDeploymentJobs"]
            == "1")
        {
            yield return serviceProvider.GetService<DeploymentScheduleJob>();
            yield return serviceProvider.GetService<DeploymentProcessJob>();
            yield return serviceProvider.GetService<DeploymentDeployerJob>();
            yield return serviceProvider.GetService<DeploymentWaitForDeployerJob>();
            yield return serviceProvider.GetService<DeploymentScheduleStarterJob>();
        }

        if (System.Configuration.ConfigurationManager.AppSettings["RunMailingJobs"]
            == null
            || System.Configuration.ConfigurationManager.AppSettings["RunMailingJobs"]
            == "1")
        {
            yield return serviceProvider.GetService<MailProcessingJob>();
            yield return serviceProvider.GetService<EventLogMailingJob>();
            yield return serviceProvider.GetService<ReportMailingJob>();
        }

        if (System.Configuration.ConfigurationManager.AppSettings["RunPushToCloudJobs"]
            == null || System.Configuration.ConfigurationManager.AppSettings["RunPushToCloudJobs"]
            == "1")
        {
            yield return serviceProvider.GetService<EnablePushToCloudJob>();
            yield return serviceProvider.GetService<ScanningQueueStatusJob>();
            yield return serviceProvider.GetService<InstallationDataAndScanServerStatusJob>();
            yield return serviceProvider.GetService<LecMessageHandlerJob>();
            yield return serviceProvider.GetService<SetCloudDualModeJob>();
            yield return serviceProvider.GetService<ResyncDataToCloudJob>();

            // Nested in the push-to-cloud group, so it also needs RunPushToCloudJobs to be missing
            // or "1".
            if (FeatureTogglesProvider.IsCloudScanningCredentialEncryptionEnabled)
            {
                yield return serviceProvider.GetService<CloudEncryptionJob>();
            }
        }

        if (!isItJsonMigration
            && (System.Configuration.ConfigurationManager.AppSettings["RunLsAgentJobs"]
                == null
                || System.Configuration.ConfigurationManager.AppSettings["RunLsAgentJobs"]
                == "1"))
        {
            yield return serviceProvider.GetService<SyncEchoConfigurationJob>();
            yield return serviceProvider.GetService<SynchronizeEchoAssetsJob>();
        }

        if (System.Configuration.ConfigurationManager.AppSettings["RunAzureJobs"]
            == null
            || System.Configuration.ConfigurationManager.AppSettings["RunAzureJobs"]
            == "1")
        {
            yield return serviceProvider.GetService<AzureScanningJob>();
        }

        if (System.Configuration.ConfigurationManager.AppSettings["RunIntuneJobs"]
            == null
            || System.Configuration.ConfigurationManager.AppSettings["RunIntuneJobs"]
            == "1")
        {
            yield return serviceProvider.GetService<IntuneScanningJob>();
        }

        if (System.Configuration.ConfigurationManager.AppSettings["RunIntuneV2Jobs"]
            == null
            || System.Configuration.ConfigurationManager.AppSettings["RunIntuneV2Jobs"]
            == "1")
        {
            yield return serviceProvider.GetService<IntuneV2ScanningJob>();
        }

        if (System.Configuration.ConfigurationManager.AppSettings["RunOffice365Jobs"]
            == null
            || System.Configuration.ConfigurationManager.AppSettings["RunOffice365Jobs"]
            == "1")
        {
            yield return serviceProvider.GetService<Office365ScanningJob>();
        }

        if (System.Configuration.ConfigurationManager.AppSettings["RunOffice365V2Jobs"]
            == null
            || System.Configuration.ConfigurationManager.AppSettings["RunOffice365V2Jobs"]
            == "1")
        {
            yield return serviceProvider.GetService<Office365V2ScanningJob>();
        }

        // Needs both the toggle and the setting.
        if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled
            && (System.Configuration.ConfigurationManager.AppSettings["RunAzureAdJobs"]
                == null
                || System.Configuration.ConfigurationManager.AppSettings["RunAzureAdJobs"]
                == "1"))
        {
            yield return serviceProvider.GetService<AzureAdScanningJob>();
        }

        if (System.Configuration.ConfigurationManager.AppSettings["RunAwsJobs"]
            == null
            || System.Configuration.ConfigurationManager.AppSettings["RunAwsJobs"]
            == "1")
        {
            yield return serviceProvider.GetService<AwsScanningJob>();
        }

        if (System.Configuration.ConfigurationManager.AppSettings["RunChromeOsJobs"]
            == null
            || System.Configuration.ConfigurationManager.AppSettings["RunChromeOsJobs"]
            == "1")
        {
            yield return serviceProvider.GetService<ChromeOsScanningJob>();
        }

        if (System.Configuration.ConfigurationManager.AppSettings["RunSccmJobs"]
            == null
            || System.Configuration.ConfigurationManager.AppSettings["RunSccmJobs"]
            == "1")
        {
            yield return serviceProvider.GetService<SccmScanningJob>();
        }

        if (System.Configuration.ConfigurationManager.AppSettings["RunAirWatchJobs"]
            == null
            || System.Configuration.ConfigurationManager.AppSettings["RunAirWatchJobs"]
            == "1")
        {
            yield return serviceProvider.GetService<VMwareWorkspaceOneUemScanningJob>();
        }

        if (System.Configuration.ConfigurationManager.AppSettings["RunPerformanceCounterJobs"]
            == null
            || System.Configuration.ConfigurationManager.AppSettings["RunPerformanceCounterJobs"]
            == "1")
        {
            yield return serviceProvider.GetService<PerformanceCounterScanningJob>();
        }

        if (System.Configuration.ConfigurationManager.AppSettings["RunMetricsJobs"]
            == null
            || System.Configuration.ConfigurationManager.AppSettings["RunMetricsJobs"]
            == "1")
        {
            yield return serviceProvider.GetService<MetricsJob>();
        }

        // "1" always adds the job. A missing key adds it only outside the default installation
        // mode, and any other value, such as "0", leaves it out.
        if ((ScanConfig.TsysConfig.Config.InstallationMode != InstallationMode.Default
             && System.Configuration.ConfigurationManager.AppSettings["RunNotificationsJobs"]
             == null)
            || System.Configuration.ConfigurationManager.AppSettings["RunNotificationsJobs"]
            == "1")
        {
            yield return serviceProvider.GetService<NotificationsJob>();
        }

        if (!isItJsonMigration
            && (System.Configuration.ConfigurationManager.AppSettings["RunJsonImportJobs"]
                == null
                || System.Configuration.ConfigurationManager.AppSettings["RunJsonImportJobs"]
                == "1"))
        {
            yield return serviceProvider.GetService<FileImportJob>();
        }

        if (!isItJsonMigration
            && (System.Configuration.ConfigurationManager.AppSettings["RunHpWarrantyJob"]
                == null
                || System.Configuration.ConfigurationManager.AppSettings["RunHpWarrantyJob"]
                == "1"))
        {
            yield return serviceProvider.GetService<HpWarrantyJob>();
        }

        if (!isItJsonMigration
            && (System.Configuration.ConfigurationManager.AppSettings["RunDellWarrantyJob"]
                == null
                || System.Configuration.ConfigurationManager.AppSettings["RunDellWarrantyJob"]
                == "1"))
        {
            yield return serviceProvider.GetService<DellWarrantyJob>();
        }

        if (!isItJsonMigration && FeatureTogglesProvider.IsConnectedDeviceDiscoveryEnabled)
        {
            yield return serviceProvider.GetService<DeviceDiscoveryProcessingJob>();
        }

        // Toggle-only jobs come last, after every config-gated job.
        foreach (IJobDefinition jobDefinition in GetFeatureToggledJobDefinitions(serviceProvider))
        {
            yield return jobDefinition;
        }
    }

    /// <summary>
    /// Jobs gated only by feature toggles, each added when its toggle is on. The scan-queue toggle
    /// also controls the thread dump in StopService, and the productivity displays toggle also
    /// controls display caching at startup.
    /// </summary>
    private static IEnumerable<IJobDefinition> GetFeatureToggledJobDefinitions(System.IServiceProvider serviceProvider)
    {
        if (FeatureTogglesProvider.IsScanQueueStuckLogThreadsEnabled)
        {
            yield return serviceProvider.GetService<LogThreadsJob>();
        }

        if (FeatureTogglesProvider.IsFingV3Enabled)
        {
            yield return serviceProvider.GetService<UpdateDeviceCatalogDataJob>();
        }

        if (FeatureTogglesProvider.IsProductivityDisplaysEnabled)
        {
            yield return serviceProvider.GetService<ExtendedDisplayScanningJob>();
        }

        if (FeatureTogglesProvider.IsCatalogSoftwareEnabled)
        {
            yield return serviceProvider.GetService<UpdateCatalogSoftwareDataJob>();
        }

        if (FeatureTogglesProvider.IsRiskInsightsDashboardEnabled)
        {
            yield return serviceProvider.GetService<RiskInsightsJob>();
        }

        if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
        {
            yield return serviceProvider.GetService<NetworkDiscoveryMigrationProgressJob>();
        }
    }

    /// <summary>
    /// Returns early only when FirstRun is known to be false. A null config makes the negated value
    /// null, which is not equal to true, so first run proceeds. Only the default installation mode
    /// adds data.
    /// </summary>
    private void RunFirstRun()
    {
        if (!ScanConfig.TsysConfig?.Config?.FirstRun == true)
        {
            Logger.LogSection(LogSection.MAIN_PROGRAM_SERVICESTART, LogLevel.Info, "Firstrun already done");

            return;
        }

        if (ScanConfig.TsysConfig?.Config?.InstallationMode == InstallationMode.Default)
        {
            Logger.LogSection(LogSection.MAIN_PROGRAM_SERVICESTART, LogLevel.Info, "Adding firstrun data");

            // Starts empty, so an exception from Run leaves nothing to report and the completion
            // message is still logged.
            List<Tuple<string, Exception>> systemErrors = new List<Tuple<string, Exception>>();

            try
            {
                // Run returns pairs of message and exception for the problems it collected.
                systemErrors = _firstRunManager.Run();
            }
            catch (Exception ex)
            {
                Logger.Info(ex, "Error adding firstrun data");
            }

            if (systemErrors.Count > 0)
            {
                foreach (Tuple<string, Exception> systemError in systemErrors)
                {
                    // Each reported problem is logged with its exception and message.
                    Logger.LogSection(LogSection.MAIN_PROGRAM_SERVICESTART, LogLevel.Info, systemError.Item2, systemError.Item1);
                }
            }

            Logger.LogSection(LogSection.MAIN_PROGRAM_SERVICESTART, LogLevel.Info, "Added firstrun data");
        }
    }

    /// <summary>
    /// Builds a WMI scan request for this machine and adds it to the scan queue with a forced full
    /// rescan. Errors are logged at debug level.
    /// </summary>
    private void TryQueueLocalMachine()
    {
        try
        {
            Logger.LogSection(
                LogSection.MAIN_PROGRAM_SERVICESTART,
                LogLevel.Info,
                "Adding local computer to queue");

            ScanningAsset asset = _assetFactory.Create();
            // The name is capped at 15 characters; for example, a 20-character machine name keeps
            // its first 15.
            asset.AssetName =
                MyStrings.Left(
                    Environment.MachineName,
                    15);
            asset.Domain = ScanConfig.CurrentDomain;
            asset.ScanMethod = PrineMex.Utilities.BaseClasses.ScanMethod.WMI;
            asset.ScanMethodDescription = "Scan local Computer";
            asset.LoggedOn = _dateTimeService.GetDatabaseDateTime();
            asset.ScannedBy = ScannedBy.PrineMex;
            // The unique key joins domain, name and site id with backslashes; for example,
            // corp\scan01\1 with the default site id.
            asset.AssetUnique = $"{asset.Domain}\\{asset.AssetName}\\{ScanConfig.SiteId}";
            asset.ForceFullRescan = true;

            ScanProgress.AddComputerToQueue(asset, true);
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "Error during scan local computer - enqueue");
        }
    }

    /// <summary>
    /// Returns the product version of a module whose path contains "clr", taken from a process with
    /// the matching name, or an empty string when none is found. Once a version is set, each later
    /// matching process stops after its first such module and overwrites the value when that
    /// module's version is not blank; for example, versions A then B from two processes give B.
    /// </summary>
    private static string GetProcessVersionByName()
    {
        string processVersionByName = string.Empty;
        try
        {
            // Looks for the CLR module loaded in processes named prinemex. The first non-blank
            // product version found wins.
            var processBySpecificName = from c in Process.GetProcesses()
                                        where c.ProcessName.ToLowerInvariant() == "prinemex"
                                        select c;
            foreach (Process c in processBySpecificName)
            {
                // Modules with a null file name are skipped, and the match is made on the
                // lowercased path.
                var productVersions = from ProcessModule m in c.Modules
                                      where m.FileName != null && m.FileName.ToLowerInvariant().Contains("clr")
                                      select new Tuple<ProcessModule, string>(
                                          m,
                                          m.FileVersionInfo.ProductVersion);

                foreach (string productVersion in productVersions.Select(t => t.Item2))
                {
                    if (!string.IsNullOrWhiteSpace(productVersion))
                    {
                        processVersionByName = productVersion;
                    }

                    if (processVersionByName != string.Empty)
                    {
                        break;
                    }
                }
            }
        }
        catch
        {
            // Any exception, such as being denied access to another process's modules, returns the
            // version found so far.
            return processVersionByName;
        }

        return processVersionByName;
    }

    /// <summary>
    /// Makes up to three opens through recursion. A call with 0 becomes level 3, and each level
    /// first recurses to the one below, so level 1 opens first, then 2, then 3; each later open is
    /// skipped once a lower level succeeded. Failures at levels 1 and 2 start the local database
    /// service or sleep a minute.
    /// </summary>
    private bool Try3Times(IDbConnection conn, int attempt = 0)
    {
        // Zero is the default and means the top level, 3.
        if (attempt == 0)
        {
            attempt = 3;
        }

        var result = false;
        if (attempt != 1)
        {
            result = Try3Times(conn, attempt - 1);
        }

        if (result)
        {
            return true;
        }

        try
        {
            conn.Open();
            result = true;
            Logger.LogSection(LogSection.MAIN_PROGRAM_SERVICESTART, LogLevel.Info, "Connected to database");
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.MAIN_PROGRAM_SERVICESTART, LogLevel.Info, ex, $"Database connection failed ({attempt})");

            // Level 3 is the last open made, so its failure logs the fatal message and skips
            // waiting.
            if (attempt == 3)
            {
                Logger.Error("Cannot connect to database, check your config file, service will be stopped", ex);
            }
            else if (DB.Instance.IsLocalDb)
            {
                TryStartLocalDbService();
            }
            else
            {
                SleepOneMinuteBetweenRetries();
            }
        }

        return result;
    }

    /// <summary>
    /// Looks up the local database service by exact name. If it is stopped, it is started and
    /// awaited for up to _timeout, and the resulting status is logged. If it is missing or in any
    /// other status, the method logs and sleeps a minute. A timed-out wait throws, and the catch
    /// logs it at Fatal.
    /// </summary>
    private void TryStartLocalDbService()
    {
        try
        {
            // Searches all installed services for the exact name; when none matches, controller is
            // null.
            ServiceController controller = Array.Find(
                ServiceController.GetServices(),
                x => x.ServiceName == "MiletraLocalDbService");

            if (controller == null)
            {
                Logger.LogSection(
                    LogSection.MAIN_PROGRAM_SERVICESTART,
                    LogLevel.Info,
                    "MiletraLocalDbService not found");
                SleepOneMinuteBetweenRetries();
            }
            else if (controller.Status == ServiceControllerStatus.Stopped)
            {
                Logger.LogSection(
                    LogSection.MAIN_PROGRAM_SERVICESTART,
                    LogLevel.Info,
                    "Starting MiletraLocalDbService");
                controller.Start();
                controller.WaitForStatus(ServiceControllerStatus.Running, this._timeout);

                if (controller.Status != ServiceControllerStatus.Running)
                {
                    Logger.LogSection(
                        LogSection.MAIN_PROGRAM_SERVICESTART,
                        LogLevel.Info,
                        "MiletraLocalDbService not running, its status is " + Enum.GetName(typeof(ServiceControllerStatus), controller.Status));
                }
                else
                {
                    Logger.LogSection(
                        LogSection.MAIN_PROGRAM_SERVICESTART,
                        LogLevel.Info,
                        "Successfully started MiletraLocalDbService");
                }
            }
            else
            {
                Logger.LogSection(
                    LogSection.MAIN_PROGRAM_SERVICESTART,
                    LogLevel.Info,
                    "MiletraLocalDbService is in status " + Enum.GetName(typeof(ServiceControllerStatus), controller.Status));
                SleepOneMinuteBetweenRetries();
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.MAIN_PROGRAM_SERVICESTART, LogLevel.Fatal, ex);
        }
    }

    /// <summary>
    /// Blocks the calling thread for 60000 ms, one minute, between connection attempts.
    /// </summary>
    private static void SleepOneMinuteBetweenRetries()
    {
        Thread.Sleep(Convert.ToInt32(60000));
    }

    /// <summary>
    /// Sets up the agent relay when no relay configuration exists. It parses the install's
    /// AssetState as a Guid, takes the first scanning server, creates the relay configuration and
    /// then the default group. A value that is not a Guid makes Guid.Parse throw, and that and
    /// other errors are logged.
    /// </summary>
    private void InitLsAgentData(IDbConnection conn)
    {
        try
        {
            // The context wraps the startup connection and is disposed in finally, also on the
            // early return.
            DatabaseContext context = new DatabaseContext(conn);
            try
            {
                SystemConfig systemConfig =
                    RepositoryBuilder.GetRepository<ISystemConfigRepository>().GetConfig(context);

                AsServer asServer;
                using (IEchoRelayConfigManager echoRelayConfigManager
                       = _echoRelayConfigManagerFactory.Create(
                           ScanConfig.TsysAsServersCache.ThisServer,
                           ScanConfig.CredentialEncryption))
                {
                    //Check if relay already exists
                    if (echoRelayConfigManager.GetEchoRelayConfig(context, null) != null)
                    {
                        // Leaving here still disposes both the relay manager, through using, and
                        // the context, through finally.
                        return;
                    }

                    Guid assetState = Guid.Parse(systemConfig.AssetState);

                    //Get AsServer
                    asServer = this._asServerManager.GetAsServers(context)[0];

                    //Create relay
                    echoRelayConfigManager.CreateEchoRelayConfig(assetState, asServer, context);
                }

                //Create default echo group 
                this._echoGroupManager.CreateDefaultEchoGroup(asServer, context);
            }
            finally
            {
                context.Dispose();
            }
        }
        catch (Exception ex)
        {
            Logger.Error("Error init LsAgent data", ex);
        }
    }

    /// <summary>
    /// Imports connection details from a JSON file beside the executable. Failures are logged at
    /// debug level, and startup continues.
    /// </summary>
    private void TryToImportLecConnectionDetails()
    {
        try
        {
            string lecConnectionDetailsPath = Path.Combine(
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                "PrineMex.LecConnectionDetails.json");

            DiContainer.GetInstance<ILecConnectionManager>().ImportLecConnectionDetails(lecConnectionDetailsPath);
        }
        catch (Exception ex)
        {
            Logger.DBG(
                ex,
                $"Error during import of {Constants.CloudAbbreviation} connection details");
        }
    }

    #region IDisposable Members

    /// <summary>
    /// Managed cleanup only: with true it disposes the token source, and the false path does
    /// nothing.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (disposing)
        {
            cancellationTokenSource?.Dispose();
        }
    }

    /// <summary>
    /// Disposes the token source and tells the garbage collector not to run a finalizer for this
    /// object.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion
}
