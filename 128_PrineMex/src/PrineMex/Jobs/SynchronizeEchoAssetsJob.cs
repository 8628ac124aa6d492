/*
 * Fetches scans from the relay and processes them for this server, on a 60-minute job cycle that
 * starts after the guard's startup delay. Sync proceeds only when the relay config is enabled with
 * no validation, override or disable request pending, once the auth guard allows relay calls and
 * enough memory is free. Low memory logs and stores a notification instead. A rejected relay auth
 * goes to the guard with the enrolment count taken before the call. Success stamps the sync time,
 * informs the guard and saves the config.
 */
using System;
using System.Data;
using Miletra.EF.Toolkit;
using PrineMex.BL;
using PrineMex.BL.Echo;
using PrineMex.Domain.Echo;
using PrineMex.IBL;
using PrineMex.IBL.Echo;
using PrineMex.IBL.Helper;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License;

namespace PrineMex.Jobs
{
    public partial class SynchronizeEchoAssetsJob : JobDefinition
    {
        /// <summary>
        /// Value in minutes, passed to TimeSpan.FromMinutes as the job interval.
        /// </summary>
        private static readonly int DataJobTimeout = 60;

        private readonly IEchoRelayConfigManagerFactory echoRelayConfigManagerFactory;
        private readonly IScanFileManager scanFileManager;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IScanConfig scanConfig;
        private readonly IDB db;
        private readonly IDateTimeService dateTimeService;
        private readonly ISystemInfoHelper systemInfoHelper;
        private readonly ILocalInstallationNotificationManager localInstallationNotificationManager;
        private readonly IRelayAuthGuard relayAuthGuard;

        public SynchronizeEchoAssetsJob(
            IEchoRelayConfigManagerFactory echoRelayConfigManagerFactory,
            IScanFileManager scanFileManager,
            IDbContextFactory dbContextFactory,
            IScanConfig scanConfig,
            IDB db,
            IDateTimeService dateTimeService,
            ISystemInfoHelper systemInfoHelper,
            ILocalInstallationNotificationManager localInstallationNotificationManager,
            IRelayAuthGuard relayAuthGuard)
            : base(TimeSpan.FromMinutes(DataJobTimeout), awaitStart: true)
        {
            this.TriggerOnStartup = true;
            // The first run waits for this delay instead of starting at once, even though
            // TriggerOnStartup is set.
            this.InitialDelay = RelayAuthGuard.DataJobStartupDelay;
            this.relayAuthGuard = relayAuthGuard ?? throw new ArgumentNullException(nameof(relayAuthGuard));
            this.echoRelayConfigManagerFactory = echoRelayConfigManagerFactory ?? throw new ArgumentNullException(nameof(echoRelayConfigManagerFactory));
            this.scanFileManager = scanFileManager ?? throw new ArgumentNullException(nameof(scanFileManager));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.systemInfoHelper = systemInfoHelper ?? throw new ArgumentNullException(nameof(systemInfoHelper));
            this.localInstallationNotificationManager = localInstallationNotificationManager ??
                                                       throw new ArgumentNullException(nameof(localInstallationNotificationManager));
        }

        private void Sync(EchoRelayConfig echoRelayConfig, IEchoRelayConfigManager echoRelayConfigManager, IDbContext dbContext, IDbConnection dbConnection)
        {
            // True only when all four request flags are false; any pending validation, override,
            // disable or available override sends the run to the not-enabled branch.
            bool invalidKey = !echoRelayConfig.RequestValidation && !echoRelayConfig.OverrideAvailable &&
                              !echoRelayConfig.RequestOverride && !echoRelayConfig.RequestDisable;

            if (echoRelayConfig.Enabled && invalidKey)
            {
                // Until the guard allows it, each run returns after logging and retries on the
                // next cycle.
                if (!relayAuthGuard.MayCallRelay())
                {
                    LogRelaySync("Waiting for the first relay validation after service start.");
                    return;
                }

                LogRelaySync("Requesting scans from relay...");

                LogRelaySync("Checking if server has sufficient memory (500MB).");

                // On low memory, no scans are requested and LastDataSync stays unchanged, so the
                // same work is tried again next cycle.
                if (!systemInfoHelper.IsEnoughMemoryAvailable(Logger.Info))
                {
                    LogRelaySync($"Server has insufficient memory.");
                    NotifyAndLogHighMemoryUsage();
                    return;
                }

                LogRelaySync($"Server has sufficient memory.");

                // Captured before the call so HandleRejection can compare it with the guard's
                // current count and tell whether an enrolment happened while the scans ran.
                int enrolmentCountBefore = relayAuthGuard.EnrolmentCount;
                try
                {
                    scanFileManager.ProcessScans(echoRelayConfig.RelayKey.Value, scanConfig.ShouldStopAssetCreation(dbConnection));
                }
                catch (RelayAuthRejectedException rejection)
                {
                    // After a rejection the method returns before LastDataSync is set or the
                    // config is saved.
                    relayAuthGuard.HandleRejection(rejection, enrolmentCountBefore, echoRelayConfig, dbContext);
                    return;
                }

                // Database time, not local time, is used for the sync stamp; the guard sees the
                // config before UpdateRelayConfig persists it with dbContext.
                echoRelayConfig.LastDataSync = this.dateTimeService.GetDatabaseDateTime();
                relayAuthGuard.HandleSuccess(echoRelayConfig);
                echoRelayConfigManager.UpdateRelayConfig(echoRelayConfig, dbContext);
            }
            else
            {
                LogRelaySync("Relay not enabled.");
            }
        }

        private void NotifyAndLogHighMemoryUsage()
        {
            string msg = $"Processing LsAgent scans via the Cloud relay failed on scan server {scanConfig.ThisServer}";
            string desc = $"Scan server {scanConfig.ThisServer} failed to process the LsAgent scan(s) via the Cloud relay. Try to increase the memory" +
                          $" of the scan server.";

            Logger.Info(desc);

            // A separate context, not the one passed to Sync, is created and disposed just for
            // saving the notification.
            using (var dbContext = this.dbContextFactory.Create())
            {
                localInstallationNotificationManager.AddAndSaveNonExistingHighMemoryUsageNotification(msg, desc, dbContext);
            }
        }

        private void LogRelaySync(string message)
        {
            Logger.LogSection(LogSection.Echo, LogLevel.INFO, $"{message} (SynchronizeEchoAssetsJob)");
        }

        private bool LicenseHasAccessToLsAgentRelay()
        {
            // Any status other than Missing counts as access, including statuses that may be
            // invalid in other ways.
            return scanConfig.LicenseCache.License.Status != LicenseStatus.Missing;
        }

        private void LogMissingLicense()
        {
            LogRelaySync("Missing license");
        }

        private void LogInvalidLicense()
        {
            LogRelaySync("License does not allow LsAgent relay access");
        }
    }
}
