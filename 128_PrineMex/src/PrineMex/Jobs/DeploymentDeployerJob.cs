/*
 * Every half second, and once at startup, this job reads the package schedule list's count under
 * its lock and runs the package deployer only when the list has entries. After each run it puts
 * the interval back to half a second if it has been changed.
 */
using System;
using System.Collections.Generic;
using PrineMex.BL;
using PrineMex.BL.Deployment;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Strings;

namespace PrineMex.Jobs
{
	public class DeploymentDeployerJob : JobDefinition
	{
		/// <summary>
		/// Scheduled every 0.5 seconds.
		/// </summary>
		private static readonly TimeSpan INTERVAL = TimeSpan.FromMilliseconds(500);

		/// <summary>
		/// Fields
		/// </summary>
		private readonly IScanConfig _scanConfig;
		/// <summary>
		/// The database, folder connecter and time service are held only to be passed to
		/// CheckPackageDeployer.
		/// </summary>
		private readonly IDB _db;
		private readonly Miletra.Scanning.IFolderConnecter _folderConnecter;
		private readonly IDateTimeService _dateTimeService;
		private readonly PrineMex.Deployment.PackageDeployer _packageDeployer;

		/// <summary>
		/// Constructor
		/// </summary>
		public DeploymentDeployerJob(IScanConfig scanConfig, IDB db, Miletra.Scanning.IFolderConnecter folderConnecter, IDateTimeService dateTimeService, PrineMex.Deployment.PackageDeployer packageDeployer)
			: base(interval: INTERVAL)
		{
			_scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
			_db = db ?? throw new ArgumentNullException(nameof(db));
			_folderConnecter = folderConnecter ?? throw new ArgumentNullException(nameof(folderConnecter));
			_dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
			_packageDeployer = packageDeployer ?? throw new ArgumentNullException(nameof(packageDeployer));
			TriggerOnStartup = true;
		}

		/// <summary>
		/// Execute
		/// </summary>
		public override void Execute(JobExecutionResultEventArgs e)
		{
			var queues = this._scanConfig.PackageDeploymentQueues;

			// List count
			var count = 0;
			// Only the count is read under the lock, and the lock is released before the deployer
			// runs, so the list can change between this check and the deployer call.
			lock (queues.PackageScheduleListLock)
			{
				count = queues.PackageScheduleList.Count;
			}

			// If something in the queue, process
			if (count > 0)
			{
				// Execute
				this._packageDeployer.CheckPackageDeployer(this._db, this._scanConfig, this._folderConnecter, this._dateTimeService);
			}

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
			// If the interval has been changed, for example to 5 s, the job asks to be rescheduled
			// at once and sets it back to 500 ms. Only INTERVAL is ever assigned; requiredInterval
			// is used just for the comparison.
			e.ReturnStatus = JobReturnStatus.RescheduleNow;
			this.Interval = INTERVAL;
		}
	}
}
