using System.Net;
using Miletra.Echo.Client.BL;
using Miletra.Echo.Client.BL.Helper;
using Miletra.Echo.Client.BL.Scanning.Windows;
using Miletra.Echo.Client.BL.Security;
using Miletra.Echo.Server.Domain;
using Miletra.Echo.Shared.Tools;
using Miletra.Scanning.Helper;
using Miletra.Scanning.Windows.CertificateScanning;
using Miletra.Scanning.Windows.DriverScanning;
using Miletra.Scanning.Windows.FirewallScanning;
using Miletra.Scanning.Windows.MsStore;
using Miletra.Scanning.Windows.Wmi;
using PrineMex.BL.LsAgent;
using Xunit;
using static PrineMex.Tests.ServiceStartTests;

namespace PrineMex.Tests;

/// <summary>
/// The agent (084) against the scanning service's /lsagent handler. Without a licence the API turns every agent away before its
/// request is read (AgentTests), so these tests begin behind that check: the agent's requests go to LsAgentManager as the API hands
/// them over, the queued scan is saved by the agent queue's job (ProcessAgentQueue), on the service's own wiring. A new asset is
/// not created without a licence either: the agent's computer is one an earlier scan stored.
/// </summary>
[Collection("PrineMex in-process")]
public class AgentRoundTests
{
    private const string Db = "miletra_agent_round_test";
    private const string Group = "cccccccc-0000-0000-0000-000000000001";
    private static readonly object Wiring = SavePipelineTests.WireOwn(Db);

    public AgentRoundTests()
    {
        Assert.NotNull(Wiring);
        SavePipelineTests.Use(Db);
        // what the start makes: the relay row and the default group (here with an hourly schedule from 08:00)
        Sql(Db, "DELETE FROM tblEchoRelayConfig; DELETE FROM tblEchoGroups; DELETE FROM tblEchoAssets; DELETE FROM tsysDeploymentSchedules;" +
                $"INSERT INTO tblEchoRelayConfig (ServerName, RelayKey) VALUES ('{ThisServer}', 'dddddddd-0000-0000-0000-000000000001');" +
                "INSERT INTO tsysDeploymentSchedules (ScheduleID, ScheduleName, StartTime, ExecutionMode, `Interval`) VALUES (5, 'hourly', '2026-01-01 08:00', 'Interval', 36000000000);" +
                $"INSERT INTO tblEchoGroups (LsAgentGroupID, Name, IsDefault, ScheduleID) VALUES ('{Group}', 'Default', 1, 5)");
    }

    /// <summary>The API's hand-over: the request's body to the handler, its answer back.</summary>
    internal sealed class LsAgentApi : HttpMessageHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var body = await request.Content!.ReadAsByteArrayAsync(cancellationToken);
            var (answer, contentType, status) = DiContainer.GetInstance<ILsAgentManager>().HandleEchoRequest(new MemoryStream(body), "127.0.0.1");
            var content = new ByteArrayContent(answer);
            content.Headers.TryAddWithoutValidation("Content-Type", contentType);
            return new HttpResponseMessage(status) { Content = content };
        }
    }

    /// <summary>The agent as its Program builds it, with its settings file in a folder of its own.</summary>
    internal static (EchoClient client, ScanConfig config, string ini) Agent(string iniText, ConfigSettingsProvider? settings = null)
    {
        var ini = Path.Combine(Directory.CreateTempSubdirectory("lsagent").FullName, "LsAgent.ini");
        File.WriteAllText(ini, iniText);
        var config = new ScanConfig();
        var verifier = new InstallerSignatureVerifier();
        var client = new EchoClient(new CommunicationFactory(), new UpdateHelper(verifier), config, new IniFileManagerCore(ini), new FileSystem(),
            new DriverScanner(new WmiScanner()), new CertificateScanningService(new X509StoreFactory(), new CertificateScanner()), new MsStoreScanningManager(),
            settings ?? new ConfigSettingsProvider(), new FirewallManager(new MuiCacheManagerEmpty()), verifier);
        client.LoadSettings();
        return (client, config, ini);
    }

    // a round: the agent's key made and kept in its ini, its Linux scan handed in and queued, the configuration read (group, next
    // scan by the group's schedule); the queue's job saves the scan to the computer's asset, its sections, and the agent's link
    [Fact]
    public async Task An_agent_round_hands_in_this_computers_scan_and_takes_the_next_scan_time_from_the_answer()
    {
        var (client, config, ini) = Agent("[Server]\nAddress=127.0.0.1\nPort=9524\n");
        Assert.True(Guid.TryParse(config.AgentKey, out _));
        Assert.Contains($"AgentKey={config.AgentKey}", File.ReadAllText(ini));
        // the computer as an earlier scan stored it, under the IP and MAC this scan finds
        var scan = Newtonsoft.Json.Linq.JObject.Parse(client.ScanLinux());
        var nic = scan["NetworkDetection"]!.First(n => (string)n["Ip4"] is { } ip && !ip.StartsWith("127."));
        Sql(Db, "DELETE FROM tblAssets WHERE AssetID = 60; DELETE FROM tblLinuxSoftware WHERE AssetID = 60;" +
                $"INSERT INTO tblAssets (AssetID, AssetUnique, AssetName, IPAddress, Mac, AssetType) VALUES (60, CONCAT('{nic["Ip4"]}', CHAR(92), '1'), 'old', '{nic["Ip4"]}', '{nic["Mac"]}', 0)");

        using var http = new HttpClient(new LsAgentApi());
        var next = client.RunRound(http);

        Assert.Equal(Group, config.Current.GroupId);
        Assert.Equal("10.2.0.0", config.Current.Version);
        Assert.Equal(next, config.Current.NextScan);
        Assert.InRange(next, DateTime.UtcNow, DateTime.UtcNow.AddHours(1));
        Assert.Equal(0, next.ToLocalTime().Minute);
        await DiContainer.GetInstance<ProcessAgentQueue>().ProcessQueue();
        Assert.Equal($"{scan["System"]!["NetworkNodeHostname"]}\t10.2.0.0", Sql(Db, "SELECT AssetName, LsAgentVersion FROM tblAssets WHERE AssetID = 60"));
        Assert.Equal($"{config.AgentKey}\t{Group}\t60", Sql(Db, "SELECT LsAgentAssetID, LsAgentGroupID, AssetID FROM tblEchoAssets"));
        Assert.Equal($"{scan["System"]!["OsRelease"]}", Sql(Db, "SELECT OSRelease FROM tblLinuxSystem WHERE AssetID = 60"));
        Assert.Equal(scan["Software"]!.Count().ToString(), Sql(Db, "SELECT COUNT(*) FROM tblLinuxSoftware WHERE AssetID = 60"));
    }

    private static Stream Form(params (string name, string value)[] fields)
    {
        var content = new MultipartFormDataContent();
        foreach (var (name, value) in fields) content.Add(new StringContent(value), name);
        return new MemoryStream(content.ReadAsByteArrayAsync().Result);
    }

    // the handler's rules: the configuration for a known action and key; a scan without its file or an action without the agent's key
    // refused; no installer here (none for Linux, none in the client folder for Windows): no content
    [Fact]
    public void The_handler_answers_the_configuration_and_refuses_incomplete_requests()
    {
        var manager = DiContainer.GetInstance<ILsAgentManager>();
        var key = Guid.NewGuid().ToString();
        var (config, type, status) = manager.HandleEchoRequest(Form(("Action", "Config"), ("Asset", key), ("OperatingSystem", "Linux")), "127.0.0.1");
        Assert.Equal((HttpStatusCode.OK, "application/x-protobuf"), (status, type));
        Assert.Equal(Group, ProtoBuf.Serializer.Deserialize<PrineMex.Domain.Mac.LsAgentConfig>(new MemoryStream(config)).GroupId);
        Assert.Equal(HttpStatusCode.BadRequest, manager.HandleEchoRequest(Form(("Action", "Scan"), ("Asset", key)), "127.0.0.1").httpStatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, manager.HandleEchoRequest(Form(("Action", "Config")), "127.0.0.1").httpStatusCode);
        Assert.Equal(HttpStatusCode.NoContent, manager.HandleEchoRequest(Form(("Action", "Update"), ("Asset", key), ("OperatingSystem", "Linux")), "127.0.0.1").httpStatusCode);
        Assert.Equal(HttpStatusCode.NoContent, manager.HandleEchoRequest(Form(("Action", "Update"), ("Asset", key), ("OperatingSystem", "Windows")), "127.0.0.1").httpStatusCode);
    }

    // AutoUpdate's check of the service after an update (134 UpdateVerifier.VerifyServiceEndpoint): a form-encoded action=hello,
    // any 2xx is a working service
    [Fact]
    public async Task The_auto_updaters_hello_is_answered()
    {
        using var http = new HttpClient(new LsAgentApi());
        using var answer = await http.PostAsync("https://localhost/lsagent", new FormUrlEncodedContent(new Dictionary<string, string> { { "action", "hello" } }));
        Assert.True(answer.IsSuccessStatusCode);
    }

    // the next scan by the group's schedule, run as the deployment schedules are: Once, Interval from its start, Daily, Weekly
    // (Sunday = bit 0) and Monthly at its time of day
    [Fact]
    public void The_next_scan_follows_the_groups_schedule()
    {
        var now = new DateTime(2026, 3, 4, 12, 0, 0); // a Wednesday
        var start = new DateTime(2026, 1, 1, 8, 30, 0);
        DateTime Next(DateTime from, string mode, long interval = 0, int weekDays = 0, int monthDays = 0) => PrineMex.Utilities.DeploymentScheduler.NextExecution(
            new PrineMex.Domain.Deployment.DeploymentPackage { StartTime = from, ScheduleExecutionMode = mode, Interval = interval, WeekDays = weekDays, MonthDays = monthDays }, now);
        Assert.Equal(DateTime.MaxValue, Next(start, "Once"));
        Assert.Equal(new DateTime(2026, 3, 5), Next(new DateTime(2026, 3, 5), "Once"));
        Assert.Equal(new DateTime(2026, 3, 4, 14, 30, 0), Next(start, "Interval", TimeSpan.FromHours(3).Ticks));
        Assert.Equal(new DateTime(2026, 3, 5, 8, 30, 0), Next(start, "Daily"));
        Assert.Equal(new DateTime(2026, 3, 9, 8, 30, 0), Next(start, "Weekly", weekDays: 1 << (int)DayOfWeek.Monday));
        Assert.Equal(new DateTime(2026, 4, 1, 8, 30, 0), Next(start, "Monthly", monthDays: 1 | 1 << 1));
    }

    // an offered installer runs only when its signature holds: off Windows none can be checked, so none runs and it is not kept
    [Fact]
    public void An_installer_whose_signature_cannot_be_checked_is_not_run()
    {
        var name = $"lsagent-update-{Guid.NewGuid():N}";
        Assert.False(new UpdateHelper(new InstallerSignatureVerifier()).Install(PrineMex.Utilities.Zipping.ZippingUtils.Compress("#!/bin/sh\ntouch /tmp/ran\n"u8.ToArray()), name, new FileSystem()));
        Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), name)));
    }
}

/// <summary>The agent's wait for its next round (EchoClient.RunLsAgentProcess), with no server.</summary>
public class AgentWaitTests
{
    // a monthly group schedule puts the next round weeks off, longer than one Thread.Sleep takes: it is slept a day at a time
    [Fact]
    public void A_round_weeks_off_is_waited_for_a_day_at_a_time()
    {
        var slept = new List<TimeSpan>();
        Assert.Throws<TimeoutException>(() => EchoClient.SleepUntil(DateTime.UtcNow.AddDays(28), t => { slept.Add(t); if (slept.Count == 3) throw new TimeoutException(); }));
        Assert.All(slept, t => Assert.Equal(TimeSpan.FromDays(1), t));
    }

    // the agent's log file is the one GatherLogs (022) collects from the agent's folder, by that name (file names are case-sensitive here)
    [Fact]
    public void The_agents_log_file_is_the_one_GatherLogs_collects() =>
        Assert.Equal("lsagent.log", System.Xml.Linq.XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Log4Net.config")).Descendants("file").Single().Attribute("value")!.Value);
}
