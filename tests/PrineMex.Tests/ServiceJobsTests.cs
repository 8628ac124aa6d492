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
        $"INSERT INTO tsysAdsiSchedule (ServerName, NetbiosDomain, ScanTarget, ScanType, ScanNow) VALUES ('{ThisServer}', 'NODOMAIN', 'pc1', 1, 1), ('other', 'NODOMAIN', 'pc2', 1, 1);" +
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
            // the ADSI schedule tried this server's computer (ScanType 1, as the console shows it) and recorded why it could not reach it
            Assert.Contains("Scanning computer pc1 in domain NODOMAIN", log());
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

    // the console's "Clear queue" (its procedure) raises the server's ClearQueue flag; the service's scan progress empties its queues,
    // interrupting the IP range master (tsysASServers.IPscannow), and lowers it: before, no column held the flag and nothing lowered it
    [Fact]
    public Task The_consoles_clear_queue_is_done_by_the_service_and_lowered() => RunService(Db + "_clear", Port + 4, null, async (_, log) =>
        {
            Sql(Db + "_clear", $"CALL miletra_DeleteScansFromScanServer('{ThisServer}', NOW(), '6')");
            Assert.Equal("0", await Eventually(Db + "_clear", $"SELECT ClearQueue + 0 FROM tsysASServers WHERE ServerName = '{ThisServer}'", "0"));
            Assert.DoesNotContain("Error clearing scan queue", log());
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

    // a wake-on-LAN row of the rescan queue (type 5, the asset's id): the magic packet (6 x FF, the MAC 16 times) goes to the broadcast of
    // each address the asset's network rows give for its MAC, on the configured port; here an ESXi host's row (tblVmwareNetwork) whose /32 mask
    // makes that its own address (the job stopped at the network query: tblVmwareNetwork had no AssetId, its mask column another name)
    [Fact]
    public Task Wake_on_lan_sends_the_magic_packet_to_the_assets_network_addresses() => RunService(Db + "_wol", 23600,
        "INSERT INTO tblAssets (AssetID, AssetName, IPAddress) VALUES (9, 'esx9', '127.0.0.9'); INSERT INTO tblAssetMacAddress (AssetID, Mac) VALUES (9, '02:00:00:00:00:09');" +
        "INSERT INTO tblVmwareNetwork (AssetId, IpAddress, Subnet, Mac) VALUES (9, '127.0.0.9', '255.255.255.255', '02:00:00:00:00:09'); UPDATE TsysConfig SET WolPort = 23601", async (_, _) =>
        {
            using var listener = new System.Net.Sockets.UdpClient(new System.Net.IPEndPoint(System.Net.IPAddress.Parse("127.0.0.9"), 23601));
            Sql(Db + "_wol", $"INSERT INTO tsysscanqueue (ServerName, ScanTarget, Type) VALUES ('{ThisServer}', '9', 5)");
            var packet = (await listener.ReceiveAsync().WaitAsync(TimeSpan.FromSeconds(60))).Buffer;
            Assert.Equal(Enumerable.Repeat<byte>(0xFF, 6).Concat(Enumerable.Repeat(new byte[] { 2, 0, 0, 0, 0, 9 }, 16).SelectMany(b => b)), packet);
        });

    private static void QueueAgentScan(string dir, string name, string text)
    {
        Directory.CreateDirectory(Path.Combine(dir, "agentqueue"));
        using var file = File.Create(Path.Combine(dir, "agentqueue", name));
        using var gzip = new System.IO.Compression.GZipStream(file, System.IO.Compression.CompressionMode.Compress);
        gzip.Write(System.Text.Encoding.UTF8.GetBytes(text));
    }

    private static string LinuxScan(string host, string ip, string mac) =>
        $$"""{"ScanResultType":0,"LsAgentVersion":"9.0","MacAddresses":["{{mac}}"],"System":{"NetworkNodeHostname":"{{host}}","Manufacturer":"QEMU","Serial":"SN-{{host}}","OsRelease":"Debian 12"},"NetworkDetection":[{"Name":"lo","Ip4":"127.0.0.1","Mac":"00:00:00:00:00:00"},{"Name":"eth0","Ip4":"{{ip}}","Mac":"{{mac}}"}]}""";

    // Without a licence no asset is created (the Windows scan stops at the licence check before it is read), so the
    // agent scans update assets that exist: the Linux ones take over the IP-scanned device with their MAC, or give way to
    // the Windows asset with theirs
    [Fact]
    public Task Agent_scans_from_the_agentqueue_folder_update_the_asset_with_their_mac() => RunService(Db + "_agent", Port + 17,
        "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, Mac, AssetType) VALUES " +
        $"(7, 'dev7', 'dev7', '192.0.2.99', '02:11:22:33:44:55', {(int)PrineMex.Utilities.BaseClasses.AssetTypes.VmwareHost}), (9, 'WIN9', 'win9', '192.0.2.9', '02:11:22:33:44:66', -1), (11, 'old11', 'old11', '192.0.2.41', NULL, {(int)PrineMex.Utilities.BaseClasses.AssetTypes.NixMachine});" +
        "INSERT INTO tblerrors (AssetID, CFGname, Errortext) VALUES (7, 'old', 'from an earlier scan'), (9, 'old', 'kept')", async (_, log) =>
        {
            Assert.Equal($"lnx1\t192.0.2.31\t{(int)PrineMex.Utilities.BaseClasses.AssetTypes.NixMachine}", await Eventually(Db + "_agent", "SELECT AssetName, IPAddress, AssetType FROM tblAssets WHERE AssetID = 7", "lnx1"));
            Assert.Equal("SN-lnx1\tDebian 12", Sql(Db + "_agent", "SELECT Serial, OSRelease FROM tblLinuxSystem WHERE AssetID = 7"));
            Assert.Equal("eth0\nlo", Sql(Db + "_agent", "SELECT Name FROM tblLinuxNetworkDetection WHERE AssetID = 7 ORDER BY Name"));
            Assert.Equal("1", Sql(Db + "_agent", "SELECT COUNT(*) FROM tblScanHistory WHERE AssetId = 7"));
            // the scan's credential as the asset's scan time page names it
            Assert.Equal("LsAgent\tLsAgent", await Eventually(Db + "_agent", "SELECT LasttriedCredentials, LastseenCredentials FROM tblAssets WHERE AssetID = 7", "LsAgent"));
            // a scan without a MAC takes over the MAC-less asset of its type at its IP
            Assert.Equal("lnx5", await Eventually(Db + "_agent", "SELECT AssetName FROM tblAssets WHERE AssetID = 11", "lnx5"));
            // a scan leaves only its own errors (none here)
            Assert.Equal("9", Sql(Db + "_agent", "SELECT GROUP_CONCAT(AssetID) FROM tblerrors"));
            // the scan with the Windows asset's MAC is skipped, the Windows one and an unknown source create nothing
            Assert.Contains("Skipping unknown device, found similar Windows asset", await Eventually(log, "found similar Windows asset"));
            Assert.Equal("win9\t192.0.2.9\t-1", Sql(Db + "_agent", "SELECT AssetName, IPAddress, AssetType FROM tblAssets WHERE AssetID = 9"));
            Assert.Equal("3", Sql(Db + "_agent", "SELECT COUNT(*) FROM tblAssets"));
            Assert.Contains("Could not parse file", log());
            Assert.False(File.Exists(log().Split("Could not parse file ")[1].Split(' ')[0]));
        }, prepare: dir =>
        {
            // each of these scans ends in an unwritten step after its save, which ends the batch: all five run at once
            var config = Path.Combine(dir, "PrineMex.dll.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("<appSettings>", "<appSettings><add key=\"AgentQueueMaxConcurrency\" value=\"5\" />"));
            QueueAgentScan(dir, "11111111-1111-1111-1111-111111111111.Relay.lsagent.gzip", LinuxScan("lnx1", "192.0.2.31", "02:11:22:33:44:55"));
            QueueAgentScan(dir, "33333333-3333-3333-3333-333333333333.Relay.lsagent.gzip", LinuxScan("lnx2", "192.0.2.32", "02:11:22:33:44:66"));
            QueueAgentScan(dir, "22222222-2222-2222-2222-222222222222.Relay.lsagent.gzip",
                """<?xml version="1.0"?><MILETRA><SystemInfo value="WIN-PC1"/><Name value="WIN-PC1"/><IpAddress value="192.0.2.33"/><ScanVersion value="11.0"/></MILETRA>""");
            QueueAgentScan(dir, "55555555-5555-5555-5555-555555555555.Relay.lsagent.gzip", LinuxScan("lnx5", "192.0.2.41", ""));
            QueueAgentScan(dir, "44444444-4444-4444-4444-444444444444.Unknown.lsagent.gzip", LinuxScan("lnx4", "192.0.2.34", "02:11:22:33:44:77"));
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
        "UPDATE tsysWarrantyApiKey SET `Key` = 'k', KeyHash = 1, Secret = 's', SecretHash = 1, Fallback = Type = 'DELL'", async (_, log) =>
        {
            Assert.Equal("DELL\tThe Miletra warranty API credentials are not available.\nHP\tNo usable warranty API credentials.",
                await Eventually(Db + "_warranty", "SELECT Type, Status FROM tsysWarrantyApiKey ORDER BY Type", "HP\tNo usable"));
            // each Dell asset with a serial sent counts a try; the HP asset and the one without a serial none
            Assert.Equal("1\n2", Sql(Db + "_warranty", "SELECT AssetId FROM tblWarranty WHERE LastWarrantyTry IS NOT NULL ORDER BY AssetId"));
        });
    [Fact]
    public Task Warranty_api_keys_are_scanned_when_their_schedule_is_due() => RunService(Db + "_warrantyschedule", Port + 22,
        $"INSERT INTO tsysASServers (ServerName, EnableWarrantyScanning) VALUES ('{ThisServer}', 1);" +
        "INSERT INTO tsysScanSchedule (ScheduleId, Recurring, Waittime) VALUES (1, 1, 24);" +
        // Dell has no schedule (once a day) and was last scanned yesterday; HP recurs every 24 hours and ran an hour ago
        "UPDATE tsysWarrantyApiKey SET `Key` = 'k', KeyHash = 1, Secret = 's', SecretHash = 1, LastScan = NOW() - INTERVAL IF(Type = 'DELL', 24, 1) HOUR, " +
        "ScheduleId = IF(Type = 'HP', 1, NULL)", async (_, log) =>
        {
            await Eventually(Db + "_warrantyschedule", "SELECT Status FROM tsysWarrantyApiKey WHERE Type = 'DELL'", "No usable");
            await Task.Delay(3000);
            Assert.Equal("", Sql(Db + "_warrantyschedule", "SELECT COALESCE(Status, '') FROM tsysWarrantyApiKey WHERE Type = 'HP'"));
        });
}
