/*
 * Runs the performance counter scan on a 10-second cycle. The first Execute blocks until the
 * first-run helper completes, and later runs skip that wait. After that, a run exits early if
 * Interrupt was called, if this server has no cached record, or if a Network Discovery migration
 * is pending under the cloud toggle. With licence access it scans over a freshly opened
 * connection; otherwise it logs the skip only once until access returns.
 */
using System;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;
using Miletra.FeatureToggles;
using PrineMex.BL;
using PrineMex.IBL.Helper;
using PrineMex.Utilities.Data;
using PrineMex.Interfaces;

namespace PrineMex.Jobs
{
    public sealed class PerformanceCounterScanningJob : JobDefinition
    {
        private readonly IFirstRunHelper firstRunHelper;
        private readonly IScanConfig scanConfiguration;
        private readonly IDB db;
        private readonly IPerformanceCounterScanning performanceCounterScanning;

        public PerformanceCounterScanningJob(
            IScanConfig scanConfiguration,
            IDB db,
            IPerformanceCounterScanning performanceCounterScanning,
            IFirstRunHelper firstRunHelper)
            : base(TimeSpan.FromSeconds(10), awaitStart: true)
        {
            this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            this.scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
            this.performanceCounterScanning = performanceCounterScanning ?? throw new ArgumentNullException(nameof(performanceCounterScanning));
        }

        /// <summary>
        /// interrupt is toggled by Interrupt and Continue and read at the start of each run, so a
        /// pause takes effect at the next cycle and does not stop a scan already running.
        /// </summary>
        private bool interrupt;
        private bool logged;
        private bool firstRun;

        public void Interrupt() => interrupt = true;

        public void Continue() => interrupt = false;

        public override void Execute(JobExecutionResultEventArgs e)
        {
            // Only the first execution waits on WaitForFirstRun; the flag is set afterwards, so
            // later runs go straight to the checks.
            if (!firstRun)
            {
                firstRunHelper.WaitForFirstRun().Wait();
                firstRun = true;
            }

            if (interrupt || this.scanConfiguration.TsysAsServersCache.ThisServer == null)
            {
                return;
            }

            const LogSection section = LogSection.PerformanceCounterScanning;
            const string scanType = "PerformanceCounter Scanning";

            if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
            {
                if (this.scanConfiguration.TsysConfig.Config.MigrateToNetworkDiscovery != null)
                {
                    Logger.LogSection(section, LogLevel.INFO, $"Skipping {scanType} scanning due to migrating to Network Discovery.");
                    return;
                }
            }

            if (this.scanConfiguration.LicenseCache.License.HasAccessToFeatures())
            {
                // Resetting here means that if licence access is lost again later, the skip
                // message is logged one more time.
                logged = false;

                using (var connection = this.db.NewDbConnection())
                {
                    this.db.OpenConn(connection);
                    this.performanceCounterScanning.Scan(connection);
                    // If Scan throws, this close is skipped, but the using block still disposes
                    // the connection.
                    this.db.CloseConn(connection);
                }
            }
            else if (!logged)
            {
                Logger.LogSection(section, LogLevel.INFO, $"Skipping {scanType} due to outdated unlimited asset license.");
                logged = true;
            }
        }
    }
}
