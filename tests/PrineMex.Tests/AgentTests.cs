using System.Net;
using Microsoft.Extensions.DependencyInjection;
using PrineMex;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>The agents' server side: agent scans from the agentqueue folder as the running service links them, POST /lsagent and /push.</summary>
public class AgentTests
{
    private const string Db = "miletra_agent_jobs";
    private const int Port = 9661;
    private const string Old = "55555555-5555-5555-5555-555555555555", Kept = "11111111-1111-1111-1111-111111111111", New = "66666666-6666-6666-6666-666666666666";

    private static void QueueAgentScan(string dir, string key, string host, string ip, string mac, string version)
    {
        Directory.CreateDirectory(Path.Combine(dir, "agentqueue"));
        using var file = File.Create(Path.Combine(dir, "agentqueue", key + ".Relay.lsagent.gzip"));
        using var gzip = new System.IO.Compression.GZipStream(file, System.IO.Compression.CompressionMode.Compress);
        gzip.Write(System.Text.Encoding.UTF8.GetBytes(
            $$"""{"ScanResultType":0,"LsAgentVersion":"{{version}}","MacAddresses":["{{mac}}"],"System":{"NetworkNodeHostname":"{{host}}","OsRelease":"Debian 12"},"NetworkDetection":[{"Name":"eth0","Ip4":"{{ip}}","Mac":"{{mac}}"}]}"""));
    }

    // The start makes the relay row and the default group; a known agent keeps its row (new version, its first asset), a new
    // agent on an asset another agent had takes over that agent's group and creation date. /lsagent answers by the licence.
    [Fact]
    public async Task Agent_scans_link_the_agent_key_to_the_saved_asset()
    {
        Sql("mysql", $"DROP DATABASE IF EXISTS {Db}");
        await RunService(Db, Port,
            "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, Mac, AssetType) VALUES (7, 'dev7', 'dev7', '192.0.2.99', '02:11:22:33:44:55', 59), (8, 'dev8', 'dev8', '192.0.2.98', '02:11:22:33:44:88', 59);" +
            "INSERT INTO tblEchoGroups (LsAgentGroupID, Name) VALUES ('aaaaaaaa-0000-0000-0000-000000000000', 'servers'), ('bbbbbbbb-0000-0000-0000-000000000000', 'desktops');" +
            $"INSERT INTO tblEchoAssets (LsAgentAssetID, LsAgentGroupID, AssetID, Created, Version) VALUES ('{Kept}', 'bbbbbbbb-0000-0000-0000-000000000000', NULL, '2026-01-01', '8.0'), " +
            $"('{Old}', 'aaaaaaaa-0000-0000-0000-000000000000', 8, '2025-05-05', '7.0')", async (http, log) =>
            {
                // the two scans are taken in either order: wait for both
                var expected = $"{Kept}\tbbbbbbbb-0000-0000-0000-000000000000\t7\t9.0\t2026-01-01\n{New}\taaaaaaaa-0000-0000-0000-000000000000\t8\t9.1\t2025-05-05";
                Assert.Equal(expected, await ServiceJobsTests.Eventually(() => Sql(Db, "SELECT LsAgentAssetID, LsAgentGroupID, AssetID, Version, DATE(Created) FROM tblEchoAssets ORDER BY LsAgentAssetID"), expected, 40));
                Assert.Equal("1", Sql(Db, "SELECT COUNT(*) FROM tblEchoRelayConfig r JOIN tsysconfig c ON c.AssetState = r.RelayKey WHERE r.AgentKey IS NULL AND r.Enabled = 0"));
                Assert.Equal("Default", Sql(Db, "SELECT Name FROM tblEchoGroups WHERE IsDefault = 1"));
                // without a licence the API turns the agent away before its request is read
                using var form = new MultipartFormDataContent { { new StringContent("Scan"), "Action" }, { new StringContent(Kept), "Asset" } };
                Assert.Equal(HttpStatusCode.Forbidden, (await http.PostAsync($"https://127.0.0.1:{Port}/lsagent", form)).StatusCode);
                Assert.Contains("Skipping LsAgent scan due to outdated unlimited asset license", log());
                // a push scan is queued under the computer its XML names; without a licence its save stops before the XML is read
                var push = await http.PostAsync($"https://127.0.0.1:{Port}/push", new StringContent("<?xml version=\"1.0\"?><MILETRA><SystemInfo value=\"PUSH-PC1\"/><IpAddress value=\"192.0.2.60\"/></MILETRA>"));
                Assert.Equal("OK", await push.Content.ReadAsStringAsync());
                Assert.Contains("LsPush scan of PUSH-PC1 from 127.0.0.1 queued", log());
                await Task.Delay(2000);
                Assert.Equal("0", Sql(Db, "SELECT COUNT(*) FROM tblAssets WHERE IPAddress = '192.0.2.60'"));
            }, prepare: dir =>
            {
                QueueAgentScan(dir, Kept, "lnx1", "192.0.2.31", "02:11:22:33:44:55", "9.0");
                QueueAgentScan(dir, New, "lnx2", "192.0.2.32", "02:11:22:33:44:88", "9.1");
            });
    }
}

/// <summary>Behind the licence checks (the API's and the IP scan's asset limit), on the service's own wiring.</summary>
[Collection("PrineMex in-process")]
public class AgentInProcessTests
{
    public AgentInProcessTests() { Assert.NotNull(SavePipelineTests.Wiring); SavePipelineTests.Use("miletra_test_inprocess"); }

    private const string InProcessDb = "miletra_test_inprocess";

    private static Stream Form(params (string name, string value)[] fields)
    {
        var content = new MultipartFormDataContent();
        foreach (var (name, value) in fields) content.Add(new StringContent(value), name);
        return new MemoryStream(content.ReadAsByteArrayAsync().Result);
    }

    // the first commit names no action the agent can ask for: a form without one or with an unknown one is refused
    [Fact]
    public void An_agent_request_without_a_known_action_is_refused()
    {
        Assert.NotNull(SavePipelineTests.Wiring);
        var manager = DiContainer.GetInstance<PrineMex.BL.LsAgent.ILsAgentManager>();
        Assert.Equal(HttpStatusCode.BadRequest, manager.HandleEchoRequest(Form(("Asset", Guid.NewGuid().ToString())), "127.0.0.1").httpStatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, manager.HandleEchoRequest(Form(("Action", "Bogus"), ("Asset", Guid.NewGuid().ToString())), "127.0.0.1").httpStatusCode);
        // a malformed agent key is an error
        Assert.Throws<FormatException>(() => manager.HandleEchoRequest(Form(("Action", "Bogus"), ("Asset", "not-a-key")), "127.0.0.1"));
        var variables = DiContainer.GetInstance<PrineMex.BL.Echo.IEchoManager>().FillVariables(Form(("Action", "none"), ("Asset", "11111111-1111-1111-1111-111111111111"), ("OperatingSystem", "Linux")), "127.0.0.1");
        Assert.Equal(("None", Guid.Parse("11111111-1111-1111-1111-111111111111"), "Linux"), (variables.Action.ToString(), variables.AssetKey, variables.OperatingSystem.ToString()));
    }

    // an exclusive group keeps the IP scan off its agents' assets, by unique, IP or any of the MACs; other groups do not
    [Fact]
    public void Assets_of_an_exclusive_agent_group_are_left_to_the_agent()
    {
        Assert.NotNull(SavePipelineTests.Wiring);
        Sql(InProcessDb, "DELETE FROM tblEchoAssets; DELETE FROM tblEchoGroups; DELETE FROM tblAssets WHERE AssetID IN (901, 902);" +
            "INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, Mac) VALUES (901, 'agent1', 'agent1', '192.0.2.201', '02:00:00:00:09:01'), (902, 'agent2', 'agent2', '192.0.2.202', '02:00:00:00:09:02');" +
            "INSERT INTO tblEchoGroups (LsAgentGroupID, Name, IsExclusive, AllowPerformanceScanning) VALUES ('aaaaaaaa-0000-0000-0000-000000000001', 'only', 1, 0), ('aaaaaaaa-0000-0000-0000-000000000002', 'shared', 0, 1);" +
            "INSERT INTO tblEchoAssets (LsAgentAssetID, LsAgentGroupID, AssetID) VALUES ('aaaaaaaa-0000-0000-0000-000000000901', 'aaaaaaaa-0000-0000-0000-000000000001', 901), ('aaaaaaaa-0000-0000-0000-000000000902', 'aaaaaaaa-0000-0000-0000-000000000002', 902)");
        var groups = DiContainer.GetInstance<PrineMex.IBL.Echo.IEchoGroupManager>();
        var asset = DiContainer.GetInstance<Miletra.Scanning.IAssetFactory>().Create();
        using var conn = PrineMex.DL.Infrastructure.DB.Instance.NewDbConnection();
        using var ctx = new PrineMex.DL.DatabaseContext(conn);
        bool Gate(string unique, string ip, params string[] macs) => IpScanner.CheckFinalGateLsAgentExclusivity(asset, unique, ip, macs, groups, ctx);
        Assert.True(Gate("agent1", "", ""));
        Assert.True(Gate("", "", "02:00:00:00:00:00", "02:00:00:00:09:01"));
        Assert.False(Gate("agent2", "192.0.2.202", "02:00:00:00:09:02"));
        Assert.False(Gate("", "", ""));
        Assert.True(groups.GetIsExclusive("", "192.0.2.201", "", ctx));
        Assert.True(groups.IsPerformanceScanningNotAllowed("", "192.0.2.201", "", ctx));
        Assert.False(groups.IsPerformanceScanningNotAllowed("", "192.0.2.202", "", ctx));
    }

    // the Windows agent scan's logged-on user (PushScanningService, past its licence check): one history row per logon time
    [Fact]
    public void The_logged_on_user_of_an_agent_scan_is_kept_once_per_logon()
    {
        Assert.NotNull(SavePipelineTests.Wiring);
        Sql(InProcessDb, "DELETE FROM tblCPlogoninfo WHERE AssetID = 903");
        var logons = DiContainer.GetInstance<PrineMex.ILogonManager>();
        var db = DiContainer.GetInstance<PrineMex.Utilities.Data.IDB>();
        using var conn = db.NewDbConnection();
        db.OpenConn(conn);
        foreach (var (user, at) in new[] { ("anna", "2026-12-01 08:00"), ("anna", "2026-12-01 08:00"), ("anna", "2026-12-02 08:00"), ("", "2026-12-03 08:00") })
            logons.InsertLogonUserWithLogonTime(903, "192.0.2.203", "LAB", user, DateTime.Parse(at), conn, db);
        Assert.Equal("LAB/anna\t2026-12-01 08:00:00\nLAB/anna\t2026-12-02 08:00:00", Sql(InProcessDb, "SELECT CONCAT(Domain, '/', Username), logontime FROM tblCPlogoninfo WHERE AssetID = 903 ORDER BY logontime"));
    }
}
