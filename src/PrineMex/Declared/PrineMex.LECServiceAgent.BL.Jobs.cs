// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.LECServiceAgent.BL.Jobs;

// Active scanning of the domains of this server (ActiveScanner); every 30 seconds from the start, like WorkgroupScanningJob.
public partial class ActiveScanJob : PrineMex.Utilities.Jobs.JobDefinition
{
    private readonly PrineMex.Utilities.Data.IActiveScanning activeScanning;
    public ActiveScanJob(PrineMex.Utilities.Data.IActiveScanning activeScanning) : base(System.TimeSpan.FromSeconds(30))
    {
        this.activeScanning = activeScanning;
        TriggerOnStartup = true;
    }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => activeScanning.ActiveScan().GetAwaiter().GetResult();
}

// The scheduled AD computer scans (tsysAdsiSchedule, AdsiScheduleScanner); every 10 seconds from the start, like IpMasterJob,
// whose range schedules are due by the same rule (TsysIPScanRangesCachedRow.IsScheduledNow).
public partial class AdsiScheduleJob : PrineMex.Utilities.Jobs.JobDefinition
{
    private readonly PrineMex.Helper.IAdsiScheduleScanning adsiScheduleScanning;
    public AdsiScheduleJob(PrineMex.Helper.IAdsiScheduleScanning adsiScheduleScanning) : base(System.TimeSpan.FromSeconds(10), awaitStart: true)
    {
        this.adsiScheduleScanning = adsiScheduleScanning;
        TriggerOnStartup = true;
    }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => adsiScheduleScanning.ADSISchedule();
}

public partial class AssetRadarJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public AssetRadarJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class AwsScanningJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public AwsScanningJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class AzureAdScanningJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public AzureAdScanningJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class AzureScanningJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public AzureScanningJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class CloudEncryptionJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public CloudEncryptionJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class CloudPrerequisitesJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public CloudPrerequisitesJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

// Refreshes the scanning configuration every 10 seconds: each cache whose change time in tsysupdate moved since it loaded (an
// edit in the web console, or a schedule this service has scanned) is read again.
public partial class ConfigRefreshJob(PrineMex.Utilities.Data.IDB db, PrineMex.Utilities.IDateTimeService dateTimeService) : PrineMex.Utilities.Jobs.JobDefinition(System.TimeSpan.FromSeconds(10))
{
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => ServiceStart.ScanConfig.Refresh(db, dateTimeService);
}

public partial class CreateDefaultPerformanceScanningTargetJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public CreateDefaultPerformanceScanningTargetJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class EnablePushToCloudJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public EnablePushToCloudJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class EventLogMailingJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public EventLogMailingJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class ExtendedDisplayScanningJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public ExtendedDisplayScanningJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class FileImportJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public FileImportJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class GetScanFallBackFileJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public GetScanFallBackFileJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class InstallationDataAndScanServerStatusJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public InstallationDataAndScanServerStatusJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class IntuneScanningJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public IntuneScanningJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class IntuneV2ScanningJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public IntuneV2ScanningJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class LdapConfigurationTestJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public LdapConfigurationTestJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class LecGetSiteInstallationsJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public LecGetSiteInstallationsJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class LecMessageHandlerJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public LecMessageHandlerJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class LsFallBackJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public LsFallBackJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class MailProcessingJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public MailProcessingJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class MetricsJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public MetricsJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class NetworkDiscoveryMigrationProgressJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public NetworkDiscoveryMigrationProgressJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class NotificationsJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public NotificationsJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class Office365ScanningJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public Office365ScanningJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class Office365V2ScanningJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public Office365V2ScanningJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class PepperRotationJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public PepperRotationJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class RecognitionDispatchJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public RecognitionDispatchJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class RecognitionFillQueueJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public RecognitionFillQueueJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class RecognitionNewInstallDispatchJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public RecognitionNewInstallDispatchJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class RecognitionPrerequisitesJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public RecognitionPrerequisitesJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class ReportMailingJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public ReportMailingJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class ResyncDataToCloudJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public ResyncDataToCloudJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class RiskInsightsJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public RiskInsightsJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class ScanningQueueStatusJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public ScanningQueueStatusJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

// Writes the buffered scan progress to tsysCurrentScans (ScanProgress.ProcessScanQueue); every 0.5 seconds, like DispatchJob whose scans it records.
public partial class ScanProgressJob : PrineMex.Utilities.Jobs.JobDefinition
{
    private readonly PrineMex.Domain.IScanProgress scanProgress;
    public ScanProgressJob(PrineMex.Domain.IScanProgress scanProgress) : base(System.TimeSpan.FromMilliseconds(500d)) => this.scanProgress = scanProgress;
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => scanProgress.ProcessScanQueue(out _);
}

public partial class SccmScanningJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public SccmScanningJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class SetCloudDualModeJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public SetCloudDualModeJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class SyncEchoConfigurationJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public SyncEchoConfigurationJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class SyncNetworkInterfacesJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public SyncNetworkInterfacesJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class SystemConfig : PrineMex.ISA.ISystemConfig
{
    public object LastUpdateCheck { get; set; }
    public int Schemaversion { get; set; }
    public string AssetState { get; set; }
    public global::PrineMex.Domain.vCenter.InstallStatus InstallStatus { get; set; }
    public string WebsiteAccess { get; set; }
    public global::PrineMex.Recognition.NegotiatedTerms? NegotiatedTerms { get; set; }
}

public partial class UpdateDeviceCatalogDataJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public UpdateDeviceCatalogDataJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

public partial class WarrantyPrerequisitesJob : PrineMex.Utilities.Jobs.JobDefinition
{
    // Not yet written: registered, not scheduled.
    public WarrantyPrerequisitesJob() : base(System.TimeSpan.FromHours(1), enabled: false) { }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => throw new NotImplementedException();
}

// Warranty scanning of the queued assets (WarrantyScanningService); every minute from the start, like the vendor warranty jobs (WarrantyApiJobBase).
public partial class WarrantyScanJob : PrineMex.Utilities.Jobs.JobDefinition
{
    private readonly PrineMex.IWarrantyScanning warrantyScanning;
    public WarrantyScanJob(PrineMex.IWarrantyScanning warrantyScanning) : base(System.TimeSpan.FromMinutes(1))
    {
        this.warrantyScanning = warrantyScanning;
        TriggerOnStartup = true;
    }
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => warrantyScanning.StartScanning();
}
