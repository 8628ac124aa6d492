/*
 * Each run fetches this server's cloud configuration. When its status is Active or Error, it
 * aligns the installation details and then syncs the FQDN to the cloud. Failures of either step
 * are logged, and a null configuration or any other status does nothing.
 */
using System;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Config;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    public class AlignCloudInstallationDetailsJob : JobDefinition
    {
        private readonly ScanConfiguration _scanConfiguration;
        private readonly ICloudApiManager _cloudApiManager;
        private readonly ICloudSyncStatusManager _cloudSyncStatusManager;

        public AlignCloudInstallationDetailsJob(ScanConfiguration scanConfiguration, ICloudApiManager cloudApiManager, ICloudSyncStatusManager cloudSyncStatusManager)
            : base(TimeSpan.FromMinutes(1), awaitStart: true)
        {
            (_scanConfiguration, _cloudApiManager, _cloudSyncStatusManager) = (scanConfiguration, cloudApiManager, cloudSyncStatusManager);
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            var cloudConfiguration = _cloudApiManager.GetCloudConfiguration(_scanConfiguration.ThisServer);

            if (cloudConfiguration?.Status == CloudConfigurationStatus.Active || cloudConfiguration?.Status == CloudConfigurationStatus.Error)
            {
                try
                {
                    // Runs before the FQDN sync; if it throws, the sync is skipped for this run.
                    _cloudSyncStatusManager.AlignInstallationDetails(cloudConfiguration);
                    _cloudSyncStatusManager.SyncFqdnToCloudIfChangedForSyncServer(cloudConfiguration);
                }
                catch (Exception ex)
                {
                    // The exception is not rethrown, so a failure ends the run without stopping
                    // later scheduled runs.
                    Logger.Error("Error aligning cloud installation details", ex);
                }
            }
        }
    }
}
