using System;
using PrineMex.BL;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;
using FeatureTogglesProvider = Miletra.FeatureToggles.FeatureTogglesProvider;

namespace PrineMex.Jobs
{
	/// <summary>
	/// Job that cleans up unused into the database.
	/// </summary>
	/// <seealso cref="JobDefinition" />
	public class CleanUpJob : JobDefinition
	{
		private readonly IScanConfig _scanConfig;
		private readonly ICleanup _cleanUp;

		/// <summary>
		/// Initializes a new instance of the <see cref="CleanUpJob" /> class.
		/// </summary>
		/// <param name="scanConfig">The scan configuration.</param>
		/// <param name="cleanUp">The clean up service.</param>
		/// <exception cref="ArgumentNullException">if any of the parameters are null.</exception>
		public CleanUpJob(IScanConfig scanConfig, ICleanup cleanUp) : base(interval: TimeSpan.Zero)
		{
			this._scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
			this._cleanUp = cleanUp ?? throw new ArgumentNullException(nameof(cleanUp));
			// Zero interval with TriggerOnStartup, so the cleanup runs at service start.
			this.TriggerOnStartup = true;
		}

		/// <summary>
		/// Executes this job once per interval.
		/// </summary>
		/// <param name="e">The <see cref="JobExecutionResultEventArgs" /> instance containing the event data.</param>
		public override void Execute(JobExecutionResultEventArgs e)
		{
			if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
			{
				// Cleanup is skipped while a Network Discovery migration is set, and only when the
				// cloud migration toggle is on.
				if (this._scanConfig.TsysConfig.Config.MigrateToNetworkDiscovery != null)
				{
					Logger.LogSection(LogSection.CLEANUP, LogLevel.INFO,
						string.Format("Skipping {0} scanning due to migrating to Network Discovery.", "cleanup"));
					return;
				}
			}
			// Runs on every trigger not skipped above; ICleanup decides what gets removed.
			this._cleanUp.CleanUp();
		}
	}
}
