using Miletra.FeatureToggles;
using PrineMex.BL;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;
using PrineMex.Interfaces;

namespace PrineMex.Jobs;

/// <summary>
/// Executes the workgroup scanning job which scans the assets whose IP address, IP range or asset group is assigned to this scan server
/// </summary>
public class WorkgroupScanningJob : JobDefinition
{
    private readonly IScanConfig scanConfiguration;
    private readonly IWorkgroupScanning workgroupScanning;

    /// <summary>
    /// Initializes a new instance of the <see cref="WorkgroupScanningJob"/> class
    /// </summary>
    public WorkgroupScanningJob(IScanConfig scanConfiguration, IWorkgroupScanning workgroupScanning) : base(TimeSpan.FromSeconds(30), null)
    {
        TriggerOnStartup = true;
        this.scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
        this.workgroupScanning = workgroupScanning ?? throw new ArgumentNullException(nameof(workgroupScanning));
    }

    /// <summary>
    /// Executes the workgroup scanning job which scans the assets whose IP address, IP range or asset group is assigned to this scan server
    /// </summary>
    /// <param name="e">The event arguments</param>
    public override void Execute(JobExecutionResultEventArgs e)
    {
        // Cloud migration turns off server-side scanning only when a network discovery migration
        // is configured; the toggle alone is not enough.
        if (FeatureTogglesProvider.IsMigrateToCloudEnabled && scanConfiguration.TsysConfig.Config.MigrateToNetworkDiscovery != null)
        {
            // Network discovery has taken over, the server-side scanning is disabled
            Logger.LogSection(PrineMex.Logging.LogSection.Job, LogLevel.Debug, string.Format("Skipping {0} scanning due to migrating to Network Discovery.", "IP ranges & asset group"));
            return;
        }
        // This blocks on the async scan so the job does not finish before the scan does; each run
        // waits for the whole scan to complete.
        workgroupScanning.WorkgroupScan().GetAwaiter().GetResult();
    }
}
