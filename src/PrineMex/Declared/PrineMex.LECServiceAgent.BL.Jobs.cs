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

// Fetches the scan files lspush left on the computers whose WMI scan fell back to it into the import folder
// (PushScanningService.GetScanFallBackFile, which makes a pass at most once a minute by database time); every 15 seconds, like
// QueueAgentScansFromDiskJob, which takes scan files from disk too.
public partial class GetScanFallBackFileJob(PrineMex.BL.Echo.IPushScanning pushScanning) : PrineMex.Utilities.Jobs.JobDefinition(System.TimeSpan.FromSeconds(15))
{
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => pushScanning.GetScanFallBackFile();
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

// Tests the LDAP(S) configurations that target this server while their status is pending (tsysLdapConfigurationServers
// LdapStatus/LdapsStatus 0: a new or changed configuration, or the test button of the scanning methods page): each protocol
// with a port binds to the domain's controller (tsysDomainControllers, else the DNS name) on it as the ADSI schedule binds,
// with the domain's ADSI credentials, then as the service's own account, and checks that the DNS domain has the configured
// NetBIOS name; the result is 1 (ok) or 2 (error, with its text), a protocol without a port (disabled) is not tested. The
// built-in "All domains" entry (no DNS or NetBIOS name) shows no status and is not tested. Every 10 seconds from the start,
// like AdsiScheduleJob, which takes up the rows the web console marks to scan now.
public partial class LdapConfigurationTestJob(PrineMex.BL.IScanConfig scanConfig, PrineMex.Utilities.Data.IDB db, PrineMex.Interfaces.IActiveDirectory activeDirectory,
    PrineMex.IBL.ActiveDirectory.ILdapConnectionCreator ldapConnectionCreator) : PrineMex.Utilities.Jobs.JobDefinition(System.TimeSpan.FromSeconds(10), awaitStart: true)
{
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e)
    {
        using var conn = db.NewDbConnection();
        try
        {
            db.OpenConn(conn);
            using var pending = db.ExecuteDataset(conn, "SELECT c.LdapId, c.Dns, c.Netbios, c.LdapPort, c.LdapsPort, s.LdapStatus, s.LdapsStatus FROM tsysLdapConfigurations c " +
                "JOIN tsysLdapConfigurationServers s ON s.LdapId = c.LdapId WHERE s.ServerName = @server AND (s.LdapStatus = 0 OR s.LdapsStatus = 0) " +
                "AND (COALESCE(c.Dns, '') <> '' OR COALESCE(c.Netbios, '') <> '')", db.NewDBParameter("@server", scanConfig.ThisServer));
            foreach (System.Data.DataRow row in pending.Rows)
            {
                var (dns, netbios) = (PrineMex.Utilities.Utils.FixDbNull<string>(row["Dns"]) ?? "", PrineMex.Utilities.Utils.FixDbNull<string>(row["Netbios"]) ?? "");
                foreach (var (secure, port, status) in new[] { (false, row["LdapPort"], row["LdapStatus"]), (true, row["LdapsPort"], row["LdapsStatus"]) })
                {
                    if (System.Convert.ToInt32(status) != 0) continue;
                    var error = port is System.DBNull ? null : Test(dns, netbios, System.Convert.ToInt32(port), secure);
                    var protocol = secure ? "Ldaps" : "Ldap";
                    db.ExecuteNonQuery(conn, $"UPDATE tsysLdapConfigurationServers SET {protocol}Status = @status, {protocol}Error = @error, LastStatusCheck = " +
                        scanConfig.SqlRepository.GetCurrentDateSql + " WHERE LdapId = @id AND ServerName = @server",
                        db.NewDBParameter("@status", error == null ? 1 : 2), db.NewDBParameter("@error", (object)error ?? System.DBNull.Value),
                        db.NewDBParameter("@id", row["LdapId"]), db.NewDBParameter("@server", scanConfig.ThisServer));
                    PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.ActiveDirectory, PrineMex.Logging.LogLevel.Info,
                        $"{protocol.ToUpperInvariant()} configuration {dns} ({netbios}) " + (port is System.DBNull ? "disabled, not tested" : $"tested: {error ?? "ok"}"));
                }
            }
        }
        catch (System.Exception ex)
        {
            PrineMex.Logging.Logger.DBG(ex, "Error while testing the LDAP configurations");
        }
        finally
        {
            db.CloseConn(conn);
        }
    }

    /// <summary>The error of one protocol's bind and NetBIOS check, null when both succeed.</summary>
    private string Test(string dns, string netbios, int port, bool secure)
    {
        var domainController = scanConfig.TsysDomainControllers.GetData(netbios);
        var server = global::PrineMex.ActiveDirectory.ChooseDomainController(domainController != null, domainController, dns) + ":" + port;
        var domain = new PrineMex.Utilities.BaseClasses.Domain { DnsName = dns, NetbiosName = netbios, ADSIName = global::PrineMex.ActiveDirectory.ConvertDnsToAdsi(dns).ToLower() };
        var credentials = scanConfig.CredentialManager.GetAllCredentialsForDomain(netbios).Get(PrineMex.Utilities.Credentials.CredentialFamily.ADSI);
        string error = "", message = "";
        var networkCredential = new System.Net.NetworkCredential();
        using var connection = new PrineMex.BL.ActiveDirectory.LsLdapConnection(ldapConnectionCreator, domain, netbios, server, credentials, [], scanConfig,
            PrineMex.Logging.LogSection.ActiveDirectory, PrineMex.Utilities.ScanningErrorType.None, ref error, ref networkCredential, ref message, secure);
        if (connection.Connection == null) return string.IsNullOrEmpty(error) ? "Could not connect to " + server : error;
        return activeDirectory.ValidateNetbiosForDomainByDns(connection.Connection, dns, netbios, ref error, PrineMex.Logging.LogSection.ActiveDirectory, networkCredential)
            ? null : string.IsNullOrEmpty(error) ? "The NetBIOS name " + netbios + " does not match " + dns : error;
    }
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

// Gives up the lspush fallbacks whose scan has not come in 20 minutes after the push (PushScanningService.ScanFallBack: the asset
// leaves the fallback list and the process table); every minute, the step of the fallback file pass.
public partial class LsFallBackJob(PrineMex.BL.Echo.IPushScanning pushScanning) : PrineMex.Utilities.Jobs.JobDefinition(System.TimeSpan.FromMinutes(1))
{
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e) => pushScanning.ScanFallBack();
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

// The later syncs of this machine's network interfaces into the asset radar's list after the start's first one
// (ServiceStart.SyncInitialInterfaces), with the first run's state as the start reads it; hourly, the interval it is registered with.
public partial class SyncNetworkInterfacesJob(PrineMex.IBL.Recognition.IAssetRadarManager assetRadarManager) : PrineMex.Utilities.Jobs.JobDefinition(System.TimeSpan.FromHours(1))
{
    public override void Execute(PrineMex.Utilities.Jobs.JobExecutionResultEventArgs e)
    {
        using var conn = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(conn);
        assetRadarManager.SyncInterfaces(conn, !(ServiceStart.ScanConfig.TsysConfig?.Config?.FirstRun ?? true));
    }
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
