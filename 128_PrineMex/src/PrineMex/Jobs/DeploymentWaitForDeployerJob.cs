using System;
using PrineMex.BL;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;

namespace PrineMex.Jobs
{
	/// <summary>
	/// Unlike the other deployment jobs, TriggerOnStartup is left unset and the interval is one
	/// second.
	/// </summary>
	public class DeploymentWaitForDeployerJob : JobDefinition
	{
		/// <summary>
		/// Scheduled every second.
		/// </summary>
		private static readonly TimeSpan INTERVAL = TimeSpan.FromSeconds(1);

		/// <summary>
		/// Fields
		/// </summary>
		private readonly IScanConfig _scanConfig;
		private readonly IDateTimeService _dateTimeService;

		/// <summary>
		/// Constructor
		/// </summary>
		public DeploymentWaitForDeployerJob(IScanConfig scanConfig, IDateTimeService dateTimeService)
			: base(interval: INTERVAL)
		{
			_scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
			_dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
		}

		/// <summary>
		/// Execute
		/// </summary>
		public override void Execute(JobExecutionResultEventArgs e)
		{
			// Check if a 'Deployment Wait For Deployer' message
			PrineMex.Deployment.PackageDeployer.DeploymentWaitForDeployer(this._scanConfig, this._dateTimeService);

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
			// A changed interval is set back to one second and the job reschedules immediately.
			e.ReturnStatus = JobReturnStatus.RescheduleNow;
			this.Interval = INTERVAL;
		}
	}
}
