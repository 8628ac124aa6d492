/*
 * Runs the duplicate cleanup as a recurring job that starts on an hourly interval and also fires
 * at startup. After a run that removed nothing, the wait is stretched to a day.
 */
namespace Service.Jobs
{
    using System;
    using PrineMex.BL;
    using PrineMex.IBL.DatabaseCleaning;
    using PrineMex.IBL.Helper;
    using PrineMex.Logging;
    using PrineMex.Utilities;
    using PrineMex.Utilities.Jobs;

    public class DuplicateCleanupJob : JobDefinition
    {
        private readonly IDuplicatesCleanup duplicateCleanup;
        private readonly IFirstRunHelper firstRunHelper;
        private readonly IScanConfig scanConfig;

        public DuplicateCleanupJob(IDuplicatesCleanup duplicateCleanup, IFirstRunHelper firstRunHelper, IScanConfig scanConfig)
            : base(TimeSpan.FromHours(1), null)
        {
            this.duplicateCleanup = duplicateCleanup ?? throw new ArgumentNullException(nameof(duplicateCleanup));
            this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            // In first-run mode, or without licensed feature access, the job returns without
            // cleaning and Interval keeps its current value.
            if (this.firstRunHelper.IsSystemInFirstRunMode() || !this.scanConfig.LicenseCache.License.HasAccessToFeatures())
            {
                return;
            }

            var returnValue = duplicateCleanup.CleanUp();
            // If there was nothing to clean up check again in a day, else check again in 1 hour
            Interval = returnValue == 0 ? TimeSpan.FromDays(1) : TimeSpan.FromHours(1);
        }
    }
}
