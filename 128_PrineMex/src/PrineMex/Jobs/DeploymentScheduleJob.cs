using System;
using PrineMex.BL;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;

namespace PrineMex.Jobs
{
	public class DeploymentScheduleJob : JobDefinition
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
		/// Constructor
		/// </summary>
		public DeploymentScheduleJob(IScanConfig scanConfig, IDB db, IDateTimeService dateTimeService)
			: base(interval: INTERVAL)
		{
			_scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
			_db = db ?? throw new ArgumentNullException(nameof(db));
			_dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
			TriggerOnStartup = true;
		}

		/// <summary>
		/// Execute
		/// </summary>
		public override void Execute(JobExecutionResultEventArgs e)
		{
			// Process the package schedules (wait...)
			DeploymentScheduler.CheckPackageSchedulesAsync(this._db, this._scanConfig, this._dateTimeService).GetAwaiter().GetResult();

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
			// A changed interval is set back to 500 ms and the job reschedules at once.
			e.ReturnStatus = JobReturnStatus.RescheduleNow;
			this.Interval = INTERVAL;
		}
	}
}
