/*
 * Runs the event log schedule of the injected event log scanning on a one-minute job span. A
 * one-minute initial delay applies and there is no trigger on startup. Nothing runs while a
 * migration to Network Discovery is configured.
 */
using Miletra.FeatureToggles;
using PrineMex.BL;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;
using System;

namespace PrineMex.Jobs
{
    public class EventLogScheduleJob : JobDefinition
    {
        /// <summary>
        /// The event log scanning.
        /// </summary>
        private readonly PrineMex.Interfaces.IEventLogScanning myEventLogScanning;
        /// <summary>
        ///     The scanning configuration.
        /// </summary>
        private readonly IScanConfig myScanConfiguration;

        /// <summary>
        /// Both dependencies are required, and a null one throws ArgumentNullException.
        /// </summary>
        public EventLogScheduleJob(IScanConfig scanConfiguration, PrineMex.Interfaces.IEventLogScanning eventLogScanning)
            : base(TimeSpan.FromMinutes(1))
        {
            myScanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
            myEventLogScanning = eventLogScanning ?? throw new ArgumentNullException(nameof(eventLogScanning));

            TriggerOnStartup = false;
            InitialDelay = TimeSpan.FromMinutes(1);
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            // Same migration check as DispatchJob: when MigrateToNetworkDiscovery is set, this
            // pass does nothing.
            if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
            {
                if (myScanConfiguration.TsysConfig.Config.MigrateToNetworkDiscovery != null)
                {
                    Logger.LogSection(LogSection.UserScheduleScanProcessList, LogLevel.Verbose,
                        "Skipping user schedule scanning due to migrating to Network Discovery.");
                    return;
                }
            }

            // Call the Event Log Schedule method in the scanning interface
            myEventLogScanning.EventLogSchedule();
        }
    }

}
