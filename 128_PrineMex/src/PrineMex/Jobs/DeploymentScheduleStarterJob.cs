/*
 * Every half second, starting at startup, this job processes the deployment run-now list through
 * DeploymentScheduler and blocks until that work finishes. It then puts its interval back to 500
 * ms if that has changed.
 */
using System;
using PrineMex.BL;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;

namespace PrineMex.Jobs
{
	public class DeploymentScheduleStarterJob : JobDefinition
	{
		/// <summary>
		/// Scheduled every 0.5 seconds.
		/// </summary>
		private static readonly TimeSpan INTERVAL = TimeSpan.FromMilliseconds(500);

		/// <summary>
		/// Fields
		/// </summary>
		private readonly IScanConfig _scanConfig;
		private readonly IDB _db;
		private readonly IDateTimeService _dateTimeService;
		/// <summary>
		/// The asset factory is used only as an argument to ProcessRunNowListAsync.
		/// </summary>
		private readonly Miletra.Scanning.IAssetFactory _assetFactory;

		/// <summary>
		/// Constructor
		/// </summary>
		public DeploymentScheduleStarterJob(IScanConfig scanConfig, IDB db, IDateTimeService dateTimeService, Miletra.Scanning.IAssetFactory assetFactory)
			: base(interval: INTERVAL)
		{
			_scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
			_db = db ?? throw new ArgumentNullException(nameof(db));
			_dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
			_assetFactory = assetFactory ?? throw new ArgumentNullException(nameof(assetFactory));
			TriggerOnStartup = true;
		}

		/// <summary>
		/// Execute
		/// </summary>
		public override void Execute(JobExecutionResultEventArgs e)
		{
			// Process the run now list (wait...)
			DeploymentScheduler.ProcessRunNowListAsync(this._db, this._scanConfig, this._dateTimeService, this._assetFactory).GetAwaiter().GetResult();

			// Do when needed
			this.OnDoWhenNeeded(e, INTERVAL);
		}

		/// <summary>
		/// On do when needed
		/// </summary>
		private void OnDoWhenNeeded(JobExecutionResultEventArgs e, TimeSpan requiredInterval)
		{
			// Change interval
			if (this.Interval.Ticks == requiredInterval.Ticks) return;
			// GetAwaiter().GetResult() above rethrows a task failure without wrapping it, so this
			// reset is skipped when processing throws. Otherwise a changed interval triggers an
			// immediate reschedule and is set back to INTERVAL.
			e.ReturnStatus = JobReturnStatus.RescheduleNow;
			this.Interval = INTERVAL;
		}
	}
}
