using System.Management;
using PrineMex;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using Miletra.VCenterScanning.Domain;
using PrineMex.Logging;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The Windows scan's sections behind its feature licence check (ComputerScanner.ScanHyperVLogs, ScanWindowsClusterLogs, ScanExchange:
/// License.HasAccessToFeatures, which no unlicensed installation passes) and the software scan's SQL Server version step, on the WMI
/// stand-in's computer stubs/System.Management/samples/winlab02.json (127.0.0.2: a cluster node, Hyper-V host, Exchange and SQL Server).
/// The tests begin behind the licence check: they call the managers those steps call, in their order, on the service's own wiring.
/// </summary>
[Collection("PrineMex in-process")]
public class WindowsLicensedSectionsTests
{
    private const string Db = "miletra_svc6d_licensed";
    private static readonly object Wiring = Wire();
    private static readonly List<SystemCredential> Refused = [new("lab wrong", "labadmin", "nope")];
    private static readonly List<SystemCredential> Logins = [new("lab wrong", "labadmin", "nope"), new("lab admin", "LAB\\labadmin", "Lab-Pass1")];

    public WindowsLicensedSectionsTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); ServiceStart.ScanConfig.ThisServer = ThisServer; }

    private static object Wire()
    {
        var wiring = SavePipelineTests.WireOwn(Db);
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "db", "create.sh"))) root = Path.GetDirectoryName(root)!;
        Environment.SetEnvironmentVariable("MILETRA_WMI_DIR", Path.Combine(root, "stubs", "System.Management", "samples"));
        Sql(Db, "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, Assettype, IPAddress) VALUES (150, 'LAB\\\\WINLAB02', 'WINLAB02', -1, '127.0.0.2'), " +
                "(151, 'LAB\\\\WINLAB09', 'WINLAB09', -1, '127.0.0.9')");
        Assert.False(ServiceStart.ScanConfig.LicenseCache.License.HasAccessToFeatures());
        return wiring;
    }

    private static T With<T>(Func<PrineMex.DL.DatabaseContext, T> use)
    {
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        using var context = new PrineMex.DL.DatabaseContext(connection);
        return use(context);
    }

    [Fact]
    public void A_hyperv_hosts_log_events_are_read_once_and_kept_under_the_host_when_the_section_is_due()
    {
        Sql(Db, "DELETE FROM tblHyperVLog; DELETE FROM tblHyperVGuest; DELETE FROM tsysLastscan; INSERT INTO tblHyperVGuest (AssetID, GuestAssetId, Name) VALUES (150, 152, 'LABVM1')");
        var assets = DiContainer.GetInstance<PrineMex.IBL.IAssetManager>();
        var logs = DiContainer.GetInstance<PrineMex.IBL.HyperV.IHyperVLogManager>();
        void Scan(int assetId, List<SystemCredential> credentials) => With(context =>
        {
            // as ComputerScanner.ScanHyperVLogs past its licence check: the host by id, scannable (it has guests), due
            var host = assets.GetAsset(assetId, context);
            if (!logs.AssetIsHyperVLogScannable(host, context) || !assets.IsScanNow(assetId, 1, ScanItemMode.MODE_WAITDAYS, LogSection.SECTION_WMIHYPERVLOGS, context)) return 0;
            logs.ScanHyperVLogs(credentials, host, DateTime.Now, context);
            return 0;
        });
        Scan(150, Logins);
        Scan(150, Logins);   // nothing newer: no second copy
        Scan(151, Logins);   // no guests: no Hyper-V host
        Assert.Equal("150\tMicrosoft-Windows-Hyper-V-VMMS-Admin\t3\t12597\tMicrosoft-Windows-Hyper-V-VMMS\t2026-12-18 09:00:00\t'LABVM1' started successfully.\n" +
                     "150\tMicrosoft-Windows-Hyper-V-Worker-Admin\t1\t18590\tMicrosoft-Windows-Hyper-V-Worker\t2026-12-18 09:30:00\t'LABVM2' has encountered a fatal error.",
            Sql(Db, "SELECT l.HyperVHostScannedId, l.Logfile, l.Eventtype, l.Eventcode, l.Sourcename, l.TimeGenerated, m.Message FROM tblHyperVLog l " +
                    "JOIN tblNtlogMessage m ON m.MessageID = l.EventMessageId ORDER BY l.Id"));
        // the section was scanned a moment ago: not due again within its wait days, due with none
        Sql(Db, "INSERT INTO tsysLastscan (AssetID, CFGcode, Lasttime) VALUES (150, 86, NOW())");
        Assert.Equal((false, true, false), With(context => (assets.IsScanNow(150, 1, ScanItemMode.MODE_WAITDAYS, LogSection.SECTION_WMIHYPERVLOGS, context),
            assets.IsScanNow(150, 0, ScanItemMode.MODE_WAITDAYS, LogSection.SECTION_WMIHYPERVLOGS, context),
            assets.IsScanNow(153, 1, ScanItemMode.Disabled, LogSection.SECTION_WMIHYPERVLOGS, context))));
    }

    [Fact]
    public void A_hyperv_host_that_refuses_the_credentials_keeps_no_log_and_the_scan_goes_on()
    {
        Sql(Db, "DELETE FROM tblHyperVLog");
        var logs = DiContainer.GetInstance<PrineMex.IBL.HyperV.IHyperVLogManager>();
        With(context => { logs.ScanHyperVLogs(Refused, new Asset { Id = 150, AssetName = "WINLAB02", IPAddress = "127.0.0.2" }, DateTime.Now, context); return 0; });
        Assert.Equal("0", Sql(Db, "SELECT COUNT(*) FROM tblHyperVLog"));
    }

    [Fact]
    public void A_cluster_nodes_failover_cluster_events_are_kept_under_its_node_row()
    {
        Sql(Db, "DELETE FROM tblWindowsClusterLog; DELETE FROM tblWindowsClusterNode; INSERT INTO tblWindowsClusterNode (WindowsClusterId, AssetId) VALUES (7, 150)");
        var nodes = DiContainer.GetInstance<PrineMex.IBL.WindowsCluster.IWindowsClusterNodeManager>();
        var logs = DiContainer.GetInstance<PrineMex.IBL.WindowsCluster.IWindowsClusterLogManager>();
        // as ComputerScanner.ScanWindowsClusterLogs past its licence check: the asset's node row, then the log read through it
        void Scan(int assetId, List<SystemCredential> credentials) =>
            With(context => { logs.ScanWindowsClusterLogs(credentials, nodes.GetWindowsClusterNodeByAssetId(assetId, context), DateTime.Now, context); return 0; });
        Scan(150, Refused);  // refused: nothing, and no error out of the step
        Scan(150, Logins);
        Scan(150, Logins);
        Scan(151, Logins);   // no node row
        Assert.Null(With(context => nodes.GetWindowsClusterNodeByAssetId(151, context)));
        Assert.Equal("7\t150\tSystem\t1135\tMicrosoft-Windows-FailoverClustering\t2026-12-18 10:00:00\tCluster node 'WINLAB03' was removed from the active failover cluster membership.\n" +
                     "7\t150\tSystem\t1201\tMicrosoft-Windows-FailoverClustering\t2026-12-18 10:15:00\tThe Cluster service successfully brought the clustered role 'LABFS' online.",
            Sql(Db, "SELECT n.WindowsClusterId, n.AssetId, l.Logfile, l.Eventcode, l.Sourcename, l.TimeGenerated, m.Message FROM tblWindowsClusterLog l " +
                    "JOIN tblWindowsClusterNode n ON n.WindowsClusterNodeId = l.WindowsClusterNodeScannedId JOIN tblNtlogMessage m ON m.MessageID = l.EventMessageId ORDER BY l.Id"));
    }

    [Fact]
    public void Exchange_is_found_by_a_running_exchange_service_when_its_section_is_due()
    {
        Sql(Db, "DELETE FROM tsysLastscan WHERE CFGcode = 82; INSERT INTO tsysLastscan (AssetID, CFGcode, Lasttime) VALUES (151, 82, NOW())");
        var exchange = DiContainer.GetInstance<PrineMex.IBL.PerformanceCounters.IExchangeManager>();
        Assert.Equal((true, false), With(context => (exchange.IsScanNow(150, 7, ScanItemMode.Some, context), exchange.IsScanNow(151, 7, ScanItemMode.All, context))));
        Assert.True(exchange.HasRunningExchangeService("127.0.0.2", Logins));
        // WINLAB01 runs no Exchange service; a refused login or an unreachable computer counts as none
        Assert.False(exchange.HasRunningExchangeService("127.0.0.1", [new SystemCredential("lab", "labadmin", "Lab-Pass1")]));
        Assert.False(exchange.HasRunningExchangeService("127.0.0.2", Refused));
        Assert.False(exchange.HasRunningExchangeService("127.0.0.9", Logins));
    }

    [Fact]
    public void A_sql_server_entry_listed_without_a_version_takes_the_engines_build_from_wmi()
    {
        // the software scan's step (SoftwareScanner.OverrideSqlServerVersionIfNeeded) on the computer its WMI login reached
        var scanner = DiContainer.GetInstance<IEnumerable<IScanningStepHandler>>().OfType<SoftwareScanner>().Single();
        List<string> Override(string host)
        {
            var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
            asset.WmiInfo.Options = new ConnectionOptions { Username = "labadmin", Password = "Lab-Pass1" };
            asset.WmiInfo.OmsWMI = new ManagementScope($@"\\{host}\root\cimv2", asset.WmiInfo.Options);
            ((ManagementScope)asset.WmiInfo.OmsWMI).Connect();
            var software = new[] { "Microsoft SQL Server 2019 (64-bit)", "Microsoft SQL Server 2016 (64-bit)", "Microsoft SQL Server 2014 (64-bit)" }
                .Select(name => new PrineMex.Domain.MsStore.Software { SoftwareUni = new PrineMex.Domain.Softwares.SoftwareUni { SoftwareName = name } }).ToList();
            typeof(SoftwareScanner).GetMethod("OverrideSqlServerVersionIfNeeded", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.Invoke(scanner, [asset, software]);
            return software.Select(s => s.SoftwareVersion).ToList();
        }
        // the engines' builds (not the agent's), each instance once though two releases' providers list it; none for a release not installed
        Assert.Equal(["15.0.2000.5", "13.0.5026.0", null], Override("127.0.0.2"));
        // a computer without SQL Server's WMI provider: the entries keep no version
        Assert.Equal([null, null, null], Override("127.0.0.1"));
        var versions = DiContainer.GetInstance<Miletra.IScanning.MsStore.IWmiSqlServerManager>().GetSqlServerVersions(
            new ManagementScope(@"\\127.0.0.2\root\cimv2", new ConnectionOptions { Username = "labadmin", Password = "Lab-Pass1" }), new ConnectionOptions { Username = "labadmin", Password = "Lab-Pass1" });
        Assert.Equal(["15.0.2000.5 SP0", "13.0.5026.0 SP2"], versions.Select(v => v.Version + " SP" + v.SpLevel));
    }

    [Fact]
    public void An_upgraded_vmware_guests_adapter_macs_become_mac_rows_of_the_asset_made_for_it()
    {
        // as UpgradeManager.AddMachineWithDiskInfoToAssetGroup hands it a guest of tblVmwareGuest with its tblVmwareGuestNetwork MACs
        var manager = new PrineMex.BL.Vmware.VmwareGuestManager(ServiceStart.ScanConfig, null, null, null, null, null);
        var guest = new Miletra.VCenterScanning.Domain.VirtualMachine { NetworkDevices = [new() { Mac = "00:50:56:aa:00:01" }, new() { Mac = "00:50:56:AA:00:01" }, new() { Mac = "00:50:56:AA:00:02" }, new() { Mac = " " }] };
        guest.Asset = new Asset();
        manager.UpdateVmMacAddresses(guest, null);
        Assert.Equal(["00:50:56:AA:00:01", "00:50:56:AA:00:02"], guest.Asset.AssetMacAddresses.Select(m => (string)m.Mac));
    }
}
