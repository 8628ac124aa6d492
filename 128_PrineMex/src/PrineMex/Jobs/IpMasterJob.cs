/*
 * Runs the IP range and asset group scan on a 10-second job cycle, first triggered at startup.
 * When the migrate-to-cloud toggle is on and a Network Discovery migration is configured, each run
 * logs a skip and returns without scanning.
 */
using System;
using Miletra.EF.Toolkit;
using Miletra.FeatureToggles;
using Miletra.Scanning;
using PrineMex.BL;
using PrineMex.IBL.Helper;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;

namespace PrineMex.Jobs
{
    public class IpMasterJob : JobDefinition
    {
        private readonly IFirstRunHelper firstRunHelper;
        private readonly IScanConfig scanConfig;
        private readonly IDB db;
        private readonly IDateTimeService dateTimeService;
        private readonly IAssetFactory assetFactory;

        public IpMasterJob(
            IScanConfig scanConfig,
            IDB db,
            IDateTimeService dateTimeService,
            IAssetFactory assetFactory,
            IFirstRunHelper firstRunHelper)
            : base(TimeSpan.FromSeconds(10), awaitStart: true)
        {
            this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.assetFactory = assetFactory ?? throw new ArgumentNullException(nameof(assetFactory));
            this.TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            const LogSection section = LogSection.IpMaster;
            string scanType = "IP ranges & asset group";

            // Both conditions must hold to skip; with the toggle off, the migration setting is
            // never read.
            if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
            {
                if (scanConfig.TsysConfig.Config.MigrateToNetworkDiscovery != null)
                {
                    Logger.LogSection(section, LogLevel.INFO, $"Skipping {scanType} scanning due to migrating to Network Discovery.");
                    return;
                }
            }

            // GetAwaiter().GetResult() blocks the job thread until the async scan ends and
            // rethrows its exception directly instead of wrapped in an AggregateException.
            IpScanMaster.ScanAsync(scanConfig, db, dateTimeService, assetFactory, firstRunHelper).GetAwaiter().GetResult();
        }
    }
}
