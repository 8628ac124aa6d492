/*
 * Processes the asset rescan queue every 10 seconds, first triggered at startup. Under the
 * migrate-to-cloud toggle with a Network Discovery migration configured, each run logs a skip
 * instead.
 */
using System;
using Miletra.FeatureToggles;
using PrineMex.BL;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;

namespace PrineMex.Jobs
{
    public class RescanAssetsJob : JobDefinition
    {
        private readonly IScanConfig scanConfig;

        public RescanAssetsJob(IScanConfig scanConfig)
            : base(TimeSpan.FromSeconds(10), awaitStart: true)
        {
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            const LogSection section = LogSection.IpMaster;
            const string scanType = "rescan";

            if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
            {
                if (this.scanConfig.TsysConfig.Config.MigrateToNetworkDiscovery != null)
                {
                    Logger.LogSection(section, LogLevel.INFO, $"Skipping {scanType} scanning due to migrating to Network Discovery.");
                    return;
                }
            }

            // A static call, so the queue and its state live in AssetRescanService, not in this
            // job.
            AssetRescanService.ProcessRescanQueue();
        }
    }
}
