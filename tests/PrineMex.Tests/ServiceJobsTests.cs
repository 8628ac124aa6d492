using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>The scanning service's jobs, as its start adds them, on rows of the test's own.</summary>
public class ServiceJobsTests
{
    private const string Db = "miletra_test_jobs";
    private const int Port = 9564;

    internal static async Task<string> Eventually(Func<string> read, string expected, int seconds = 30)
    {
        var result = "";
        for (var until = DateTime.UtcNow.AddSeconds(seconds); DateTime.UtcNow < until && !result.Contains(expected); await Task.Delay(500)) result = read();
        return result;
    }

    private static Task<string> Eventually(string db, string sql, string expected, int seconds = 30) => Eventually(() => Sql(db, sql), expected, seconds);

    [Fact]
    public Task Housekeeping_runs_at_start_and_the_minute_jobs_after_it() => RunService(Db, Port,
        "INSERT INTO tblAssetChangeLog (AssetId, Date) VALUES (1, NOW() - INTERVAL 30 DAY), (1, NOW() - INTERVAL 2 DAY);" +
        $"INSERT INTO tsysLogSchedule (ServerName, NetbiosDomain, ScanTarget, ScanType, ScanNow) VALUES ('{ThisServer}', 'NODOMAIN', 'pc1', 1, 1), ('other', 'NODOMAIN', 'pc2', 1, 1)", async (_, log) =>
        {
            // the cleanup removes change logs past their days, the status job stamps this server, the relay sync stops without a licence
            Assert.Equal("1", await Eventually(Db, "SELECT COUNT(*) FROM tblAssetChangeLog", "1"));
            Assert.Equal("Success", await Eventually(Db, "SELECT RemoveOldAssetChangeLogs FROM tsysCleanupConfiguration", "Success"));
            // the status job's first run is one minute after the start
            Assert.Equal("1", await Eventually(Db, $"SELECT COUNT(*) FROM tsysASServers WHERE ServerName = '{ThisServer}' AND ServiceLastPolled IS NOT NULL", "1", 90));
            Assert.Contains("Missing license (SynchronizeEchoAssetsJob)", await Eventually(log, "Missing license (SynchronizeEchoAssetsJob)"));
            // the event log schedule (first run a minute after the start) tries this server's row and records why it could not scan it
            Assert.Equal("0", await Eventually(Db, $"SELECT ScanNow + 0 FROM tsysLogSchedule WHERE ServerName = '{ThisServer}' AND LastScanned IS NOT NULL AND ErrorText <> ''", "0", 30));
            Assert.Equal("1", Sql(Db, "SELECT ScanNow + 0 FROM tsysLogSchedule WHERE ServerName = 'other'"));
        });

    [Fact]
    public Task Asset_group_and_adsi_schedules_scan_this_servers_rows_once() => RunService(Db + "_groups", Port + 1,
        $"INSERT INTO tsysAdsiSchedule (ServerName, NetbiosDomain, ScanTarget, ScanType, ScanNow) VALUES ('{ThisServer}', 'NODOMAIN', 'pc1', 0, 1), ('other', 'NODOMAIN', 'pc2', 0, 1);" +
        "INSERT INTO tblAssets (AssetID, AssetName, IPAddress) VALUES (1, 'a', '127.0.0.21'), (2, 'b', '127.0.0.22'), (3, 'c', '127.0.0.23');" +
        "INSERT INTO tblAssetGroupLink (AssetID, AssetGroupID) VALUES (1, 7), (2, 7);" +
        $"INSERT INTO tsysAssetGroupScan (ServerName, AssetGroupID, ScanNow, Enabled) VALUES ('{ThisServer}', 7, 1, 1), ('{ThisServer}', 3, 1, 0)", async (_, log) =>
        {
            Assert.Equal("0", await Eventually(Db + "_groups", "SELECT ScanNow + 0 FROM tsysAssetGroupScan WHERE Enabled = 1 AND LastAssetTypescan IS NOT NULL", "0"));
            Assert.Equal("1", Sql(Db + "_groups", "SELECT ScanNow + 0 FROM tsysAssetGroupScan WHERE Enabled = 0"));
            // the scanned row is reloaded by the config refresh, so the next passes of the IP master do not queue it again
            await Task.Delay(15000);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(log(), @"Add IP scanning thread for 127\.0\.0\.21 \(ID"));
            Assert.DoesNotContain("127.0.0.23", log());
            // the ADSI schedule tried this server's computer and recorded why it could not reach it
            Assert.Equal("0", Sql(Db + "_groups", $"SELECT ScanNow + 0 FROM tsysAdsiSchedule WHERE ServerName = '{ThisServer}' AND LastScanned IS NOT NULL AND ErrorText <> ''"));
            Assert.Equal("1", Sql(Db + "_groups", "SELECT ScanNow + 0 FROM tsysAdsiSchedule WHERE ServerName = 'other'"));
        });

    [Fact]
    public Task An_ip_range_scan_probes_its_addresses_but_the_excluded_one_and_creates_no_asset_without_a_licence() => RunService(Db + "_range", Port + 3,
        $"INSERT INTO tsysIPScanRanges (Servername, Ipstart, Ipend, ScanNow) VALUES ('{ThisServer}', '127.0.0.1', '127.0.0.2', 1);" +
        $"INSERT INTO tsysIPExclude (ServerName, IPAddress) VALUES ('{ThisServer}', '127.0.0.2'); UPDATE tsysupdate SET IPExcludes = NOW()", async (_, log) =>
        {
            Assert.Equal("0", await Eventually(Db + "_range", "SELECT ScanNow + 0 FROM tsysIPScanRanges WHERE LastIPScan IS NOT NULL", "0"));
            Assert.Contains("Ended IP scan for IP 127.0.0.1", await Eventually(log, "Ended IP scan for IP 127.0.0.1"));
            Assert.Contains("Skipped IP scan for IP 127.0.0.2 (ByIPRange): the IP is in an excluded IP range", log());
            // with no licence the server is over its asset limit: the scan ends before an asset is created
            Assert.Equal("0", Sql(Db + "_range", "SELECT COUNT(*) FROM tblAssets"));
        });

    [Fact]
    public Task A_due_deployment_schedule_hands_its_package_to_the_deployer_for_this_servers_assets() => RunService(Db + "_deploy", Port + 2,
        $"INSERT INTO tblAssets (AssetID, AssetName, Scanserver) VALUES (1, 'a', '{ThisServer}'), (2, 'b', 'other'), (3, 'c', '{ThisServer}');" +
        "INSERT INTO tsysPackages (PackageID, PackageName) VALUES (5, 'pkg');" +
        "INSERT INTO tsysDeploymentSchedules (ScheduleID, ScheduleName, StartTime, ExecutionMode, `Interval`) VALUES (1, 'every10s', NOW() - INTERVAL 1 MINUTE, 'Interval', 100000000);" +
        "INSERT INTO TsysPackageSchedule (PackageScheduleID, PackageID, ScheduleID, LinkType) VALUES (1, 5, 1, 2);" +
        "INSERT INTO tsysPackageScheduleAssets VALUES (1, 1), (1, 2), (1, 3); UPDATE tsysupdate SET DeploymentPackageSchedules = NOW()", async (_, log) =>
        {
            var handed = await Eventually(log, "package 5 for asset 3 (c) handed to the deployer");
            Assert.Contains("package 5 for asset 1 (a) handed to the deployer", handed);
            Assert.Contains("package 5 for asset 3 (c) handed to the deployer", handed);
            // asset 2 is scanned by another server
            Assert.DoesNotContain("queued for asset 2", handed);
        });

    [Fact]
    public Task The_deployer_records_each_packages_step_result_and_keeps_one_waiting_for_the_deployer() => RunService(Db + "_deployer", Port + 20,
        $"INSERT INTO tblAssets (AssetID, AssetName, Scanserver) VALUES (1, 'a', '{ThisServer}'), (3, 'c', '{ThisServer}');" +
        "INSERT INTO tsysPackages (PackageID, PackageName) VALUES (5, 'pkg'), (6, 'pkg2');" +
        "INSERT INTO tsysDeploymentSchedules (ScheduleID, ScheduleName, StartTime, ExecutionMode, `Interval`) VALUES (1, 'every10s', NOW() - INTERVAL 1 MINUTE, 'Interval', 100000000);" +
        "INSERT INTO TsysPackageSchedule (PackageScheduleID, PackageID, ScheduleID, LinkType, RetryTime) VALUES (1, 5, 1, 2, 1), (2, 6, 1, 2, 0);" +
        "INSERT INTO tsysPackageScheduleAssets VALUES (1, 1), (2, 3); UPDATE tsysupdate SET DeploymentPackageSchedules = NOW()", async (_, log) =>
        {
            // the build has no deployer program: each deployment ends with its log row, the one with a retry time waits 15 minutes for it
            const string rows = "SELECT AssetID, PackageID, TypeID, Success + 0, DeployerPresent + 0, Errormessage FROM tsysPackageLogs " +
                "WHERE PackageLogID IN (SELECT MIN(PackageLogID) FROM tsysPackageLogs GROUP BY AssetID) ORDER BY AssetID";
            var logged = await Eventually(Db + "_deployer", rows, "\n3\t", 60);
            Assert.Matches(@"^1\t5\t2\t0\t0\tDeployer Error: .*RemoteDeployment_x86\.exe was not found\. Retry in 15 min\.\n3\t6\t2\t0\t0\tDeployer Error: .*was not found\.$", logged);
            // no step threw (the deployer's catch logs "Deployment: <exception>")
            Assert.DoesNotMatch(@"Deployment: \S*Exception", log());
        });
    [Fact]
    public Task The_warranty_api_jobs_stop_at_undecodable_keys_and_record_the_dell_fallbacks_tries() => RunService(Db + "_warranty", Port + 21,
        $"INSERT INTO tsysASServers (ServerName, EnableWarrantyScanning) VALUES ('{ThisServer}', 1);" +
        $"INSERT INTO tblAssets (AssetID, AssetName, Scanserver) VALUES (1, 'd1', '{ThisServer}'), (2, 'd2', '{ThisServer}'), (3, 'h3', '{ThisServer}'), (4, 'x4', '{ThisServer}');" +
        "INSERT INTO tblAssetCustom (AssetID, Manufacturer, Serialnumber) VALUES (1, 'Dell Inc.', 'SN1'), (2, 'Dell Inc.', 'SN2'), (3, 'HP', 'SN3'), (4, 'Dell Inc.', '');" +
        // the stored keys cannot be decoded here (the decoding is the maker's and stays hidden): Dell falls back to the shared account
        "INSERT INTO tsysWarrantyApiKey (Type, `Key`, KeyHash, Secret, SecretHash, Fallback) VALUES ('DELL', 'k', 1, 's', 1, 1), ('HP', 'k', 1, 's', 1, 0)", async (_, log) =>
        {
            Assert.Equal("DELL\tThe Miletra warranty API credentials are not available.\nHP\tNo usable warranty API credentials.",
                await Eventually(Db + "_warranty", "SELECT Type, Status FROM tsysWarrantyApiKey ORDER BY Type", "HP\tNo usable"));
            // each Dell asset with a serial sent counts a try; the HP asset and the one without a serial none
            Assert.Equal("1\n2", Sql(Db + "_warranty", "SELECT AssetId FROM tblWarranty WHERE LastWarrantyTry IS NOT NULL ORDER BY AssetId"));
        });
}
