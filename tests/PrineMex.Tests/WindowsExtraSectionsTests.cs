using System.Reflection;
using PrineMex;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The Windows scan's performance counters: the performance target job (PerformanceCounterScanningJob → PerformanceCounterScanning.Scan)
/// and the dispatch job's performance scan of a Windows computer (ComputerScanner.ScanPerformanceCounters over WMI) on the WMI
/// stand-in's computer stubs/System.Management/samples/winlab01.json (127.0.0.1). The job runs its scan only with a licence
/// (HasAccessToFeatures) and queues each asset with AssetRescanService.ScanAssetById, which stops at its own licence check; the computer
/// scan stops at ScanOneComputer's asset-creation check. Both tests therefore begin behind those checks, on the service's own wiring.
/// </summary>
[Collection("PrineMex in-process")]
public class WindowsExtraSectionsTests
{
    private const string Db = "svc6_windows_extra";
    private static readonly object Wiring = Wire();

    public WindowsExtraSectionsTests() { Assert.NotNull(Wiring); SavePipelineTests.Use(Db); ServiceStart.ScanConfig.ThisServer = ThisServer; }

    private static object Wire()
    {
        var wiring = SavePipelineTests.WireOwn(Db);
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "db", "create.sh"))) root = Path.GetDirectoryName(root)!;
        Environment.SetEnvironmentVariable("MILETRA_WMI_DIR", Path.Combine(root, "stubs", "System.Management", "samples"));
        Sql(Db, "INSERT INTO tsysCredentials (CredID, Credname, Credtype, Username, Password) VALUES (2, 'lab admin', 1, 'labadmin', 'Lab-Pass1');" +
                "INSERT INTO tsysUniqueIpCredentials (IpAddress, CredID, Priority) VALUES ('127.0.0.1', 2, 0)");
        return wiring;
    }

    [Fact]
    public void The_performance_target_job_stamps_each_due_target_of_this_server_with_its_outcome()
    {
        int win = (int)AssetTypes.WindowsServer, linux = (int)AssetTypes.Linux;
        Sql(Db, "DELETE FROM tsysPerformanceCounterTargets; DELETE FROM tsysPerformanceCounterTargetScans; DELETE FROM tsysPerformanceCounterTargetAssets;" +
                "DELETE FROM tblAssetGroups; DELETE FROM tblAssetGroupLink; DELETE FROM tblAssets WHERE AssetID BETWEEN 101 AND 104;" +
                $"INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, Assettype, Scanserver) VALUES (101, 'srv1', 'srv1', {win}, '{ThisServer}'), " +
                $"(102, 'lin1', 'lin1', {linux}, '{ThisServer}'), (103, 'srv2', 'srv2', {win}, 'other'), (104, 'pc1', 'pc1', -1, '{ThisServer}');" +
                "INSERT INTO tblAssetGroups (AssetGroupID, AssetGroup, Dynamic) VALUES (7, 'static', 0), (8, 'dynamic', 1);" +
                "INSERT INTO tblAssetGroupLink (AssetID, AssetGroupID) VALUES (101, 7), (103, 7), (102, 8), (104, 8);" +
                // two assets picked (one of another server), a static and a dynamic group, a report that is no table, a broken type,
                // one switched off and one this server scanned a minute ago (hourly); the types as the console's page numbers them (1 group, 2 report, 3 assets)
                "INSERT INTO tsysPerformanceCounterTargets (PerformanceCounterTargetId, Name, TargetGroupType, ReportQuery, AssetGroupId, Metrics, Enabled, `Interval`) VALUES " +
                "(1, 'picked', 3, NULL, NULL, 3, 1, 5), (2, 'static', 1, NULL, 7, NULL, 1, 5), (3, 'dynamic', 1, NULL, 8, 3, 1, 5), (4, 'report', 2, 'no_such_report', NULL, 3, 1, 5), " +
                "(5, 'broken', 0, NULL, NULL, 3, 1, 5), (6, 'off', 3, NULL, NULL, 3, 0, 5), (7, 'recent', 3, NULL, NULL, 3, 1, 60);" +
                "INSERT INTO tsysPerformanceCounterTargetAssets VALUES (1, 101), (1, 103), (6, 101), (7, 101);" +
                $"INSERT INTO tsysPerformanceCounterTargetScans VALUES (7, '{ThisServer}', NOW() - INTERVAL 1 MINUTE, NULL), (1, 'other', NOW() - INTERVAL 1 DAY, NULL);" +
                // srv1's last performance scan was a minute ago: it is not queued again
                "INSERT INTO tblPerformanceCountersScan (AssetId, ScanDateTime) VALUES (101, NOW() - INTERVAL 1 MINUTE)");
        SavePipelineTests.Use(Db);
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);

        // the job's work past its licence check (PerformanceCounterScanningJob.Execute → Scan)
        DiContainer.GetInstance<PrineMex.Interfaces.IPerformanceCounterScanning>().Scan(connection);

        Assert.Equal($"1\t{ThisServer}\t1\t\n1\tother\t0\tNULL\n2\t{ThisServer}\t1\t\n3\t{ThisServer}\t1\t\n4\t{ThisServer}\t1\t\n5\t{ThisServer}\t1\tInvalid target group type\n7\t{ThisServer}\t0\tNULL",
            Sql(Db, "SELECT PerformanceCounterTargetId, ScanServer, Lastscanned > NOW() - INTERVAL 10 SECOND, ErrorText FROM tsysPerformanceCounterTargetScans ORDER BY 1, ScanServer = 'other', 2"));
    }

    // the deployment configurations' run mode as the console's schedule page sets it: 1 system account, 2 scanning credentials, 3 the logged-on user
    [Fact]
    public void The_deployment_schedules_load_each_configurations_run_mode_as_the_console_numbers_it()
    {
        Sql(Db, "DELETE FROM TsysPackageSchedule; DELETE FROM tsysPackages; INSERT INTO tsysPackages (PackageID, PackageName) VALUES (5, 'pkg');" +
                "INSERT INTO TsysPackageSchedule (PackageScheduleID, PackageID, DeployAfterScan, RunMode) VALUES (1, 5, 1, 1), (2, 5, 1, 2), (3, 5, 1, 3)");
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);
        var queues = ServiceStart.ScanConfig.PackageDeploymentQueues;
        queues.DeploymentAfterScanList.Clear();
        PrineMex.Utilities.DeploymentScheduler.ProcessDeploymentSchedules(connection, PrineMex.DL.Infrastructure.DB.Instance, ServiceStart.ScanConfig,
            DiContainer.GetInstance<PrineMex.Utilities.IDateTimeService>(), DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>());
        Assert.Equal([PrineMex.Deployment.ExecutionMode.System, PrineMex.Deployment.ExecutionMode.Password, PrineMex.Deployment.ExecutionMode.ServiceAccount],
            queues.DeploymentAfterScanList.OrderBy(p => Convert.ToInt32(p.PackageScheduleID)).Select(p => p.ExecutionMode));
    }

    [Fact]
    public void A_windows_performance_scan_saves_the_counters_asked_for()
    {
        Sql(Db, "DELETE FROM tblAssets WHERE AssetID = 110; DELETE FROM tblPerformanceCountersScan WHERE AssetId = 110;" +
                "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, Assettype, IPAddress) VALUES (110, 'WORKGROUP\\\\WINLAB01\\\\', 'WINLAB01', -1, '127.0.0.1')");
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        asset.AssetID = "110";
        asset.AssetName = "WINLAB01";
        asset.AssetUnique = "WORKGROUP\\WINLAB01\\";
        asset.Domain = "";   // as LoadAssetDetails reads an empty tblAssets.Domain
        asset.IpAddress = asset.OldIpAddress = "127.0.0.1";
        asset.ScanMethod = ScanMethod.LSAGENT_PERFORMANCE;
        asset.PerformanceMetrics = PerformanceMetrics.Cpu | PerformanceMetrics.Memory | PerformanceMetrics.NetworkRead | PerformanceMetrics.DiskIo | PerformanceMetrics.DiskWriteTime;
        asset.TblWaitTime = ServiceStart.ScanConfig.TsysWaitTime.GetData().ToDictionary(p => p.ItemName, p => p, StringComparer.OrdinalIgnoreCase);
        asset.Credentials.AddAll(ServiceStart.ScanConfig.CredentialManager.GetAllCredentialsForAsset(asset, asset.OldIpAddress, false));
        asset.WmiInfo.Options = new System.Management.ConnectionOptions { Timeout = PrineMex.Interfaces.ScanUtils.GetWmiConnectTimeoutFromSettingsOrDefaultTo1Minute() };
        var scanner = (ComputerScanner)DiContainer.GetInstance<PrineMex.Interfaces.IComputerScanning>();
        using var connection = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        PrineMex.DL.Infrastructure.DB.Instance.OpenConn(connection);

        // ScanOneComputer's LSAGENT_PERFORMANCE branch
        var error = Record.Exception(() => typeof(ComputerScanner).GetMethod("ScanPerformanceCounters", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(scanner, [asset, connection]));

        // CPU "_Total", memory in use (12 of 16 GiB), bytes read per interface, the physical disk's transfers and write time (not "_Total")
        Assert.Equal("1\tTotal\t12\n2\tTotal\t75\n16\tLab Ethernet\t2048\n128\t0 C:\t35\n1024\t0 C:\t7",
            Sql(Db, "SELECT c.MetricType, c.Identifier, c.Value FROM tblPerformanceCounters c JOIN tblPerformanceCountersScan s ON s.Id = c.ScanId WHERE s.AssetId = 110 ORDER BY c.MetricType"));
        Assert.Equal("1", Sql(Db, "SELECT COUNT(*) FROM tblAssets WHERE AssetID = 110 AND LastPerformanceScan IS NOT NULL"));
        // the credential that connected is kept as the computer's own, first on its next scan
        Assert.Equal("2\t0", Sql(Db, "SELECT CredID, Priority FROM tsysUniqueWindowsCredentials WHERE AssetUnique LIKE 'WORKGROUP_WINLAB01%'"));
        // and named as the credential of the asset's last scan attempt and last successful scan (the scan time page's "Credential(s)")
        Assert.Null(error);
        Assert.Equal("lab admin\tlab admin\tNULL", Sql(Db, "SELECT LasttriedCredentials, LastseenCredentials, IFNULL(LasttriggeredCredentials, 'NULL') FROM tblAssets WHERE AssetID = 110"));
    }
}
