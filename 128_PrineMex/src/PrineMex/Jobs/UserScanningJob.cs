/*
 * Runs the user schedule every 15 seconds, first triggered at startup. When the migrate-to-cloud
 * toggle is on and a Network Discovery migration is configured, each run logs a skip and returns
 * without running the schedule.
 */
using System;
using Miletra.FeatureToggles;
using PrineMex.BL;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;
using PrineMex.Interfaces;

namespace PrineMex.Jobs
{
    public class UserScanningJob : JobDefinition
    {
        private readonly IUserScanning userScanning;
        private readonly IScanConfig scanConfiguration;

        public UserScanningJob(IScanConfig scanConfiguration, IUserScanning userScanning)
            : base(TimeSpan.FromSeconds(15), awaitStart: true)
        {
            this.TriggerOnStartup = true;
            this.scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
            this.userScanning = userScanning ?? throw new ArgumentNullException(nameof(userScanning));
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            const LogSection section = LogSection.IpMaster;
            const string scanType = "user schedule";

            if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
            {
                if (this.scanConfiguration.TsysConfig.Config.MigrateToNetworkDiscovery != null)
                {
                    Logger.LogSection(section, LogLevel.INFO, $"Skipping {scanType} scanning due to migrating to Network Discovery.");
                    return;
                }
            }

            // Blocks the job thread until the async schedule finishes, so a run never overlaps its
            // own work, and rethrows any exception unwrapped.
            this.userScanning.UserSchedule().GetAwaiter().GetResult();
        }
    }
}
