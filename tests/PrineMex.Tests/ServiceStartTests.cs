using System.Diagnostics;
using System.Net;
using System.Text;
using Xunit;

namespace PrineMex.Tests;

/// <summary>The scanning service as its program starts it: built output, its own database, its HTTPS API.</summary>
public class ServiceStartTests
{
    private const string Db = "miletra_test_svc";
    private const int Port = 9561;

    internal static string RepoRoot()
    {
        var dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "db", "create.sh"))) dir = Path.GetDirectoryName(dir)!;
        return dir;
    }

    private static void Run(string file, params string[] args)
    {
        using var p = Process.Start(file, args);
        p.WaitForExit();
        Assert.Equal(0, p.ExitCode);
    }

    internal static string Sql(string db, string sql)
    {
        using var mysql = Process.Start(new ProcessStartInfo("mysql", ["-uroot", "-N", "-e", sql, db]) { RedirectStandardOutput = true })!;
        var output = mysql.StandardOutput.ReadToEnd().Trim();
        mysql.WaitForExit();
        Assert.Equal(0, mysql.ExitCode);
        return output;
    }

    /// <summary>Starts a copy of the built program on a fresh database (after <paramref name="setupSql"/>) and waits for its 200 on /.</summary>
    internal static async Task RunService(string db, int port, string? setupSql, Func<HttpClient, Func<string>, Task> whileRunning, string? opensslConf = null,
        Action<string>? prepare = null, bool portSetting = true, Action<string>? inProgramDir = null)
    {
        var root = RepoRoot();
        Run("bash", Path.Combine(root, "db", "create.sh"), db);
        if (setupSql != null) Sql(db, setupSql);
        // the program reads PrineMex.dll.config beside itself: a copy of the build with this test's database
        var dir = Path.Combine(Path.GetTempPath(), "prinemex-test-" + Guid.NewGuid().ToString("N"));
        Run("cp", "-r", Path.Combine(root, "src", "PrineMex", "bin", "Debug", "net10.0"), dir);
        var configFile = Path.Combine(dir, "PrineMex.dll.config");
        File.WriteAllText(configFile, File.ReadAllText(configFile).Replace("Catalog=miletra;", $"Catalog={db};")
            .Replace("<appSettings>", portSetting ? $"<appSettings><add key=\"ApiListenPort\" value=\"{port}\" />" : "<appSettings>"));
        prepare?.Invoke(dir);

        var psi = new ProcessStartInfo("dotnet", "PrineMex.dll") { WorkingDirectory = dir, RedirectStandardOutput = true, RedirectStandardError = true };
        psi.Environment["DOTNET_hostBuilder__reloadConfigOnChange"] = "false";
        if (opensslConf != null) psi.Environment["OPENSSL_CONF"] = opensslConf;
        var log = new StringBuilder();
        using var service = Process.Start(psi)!;
        service.OutputDataReceived += (_, e) => { lock (log) log.AppendLine(e.Data); };
        service.ErrorDataReceived += (_, e) => { lock (log) log.AppendLine(e.Data); };
        service.BeginOutputReadLine();
        service.BeginErrorReadLine();
        try
        {
            using var http = new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = (_, _, _, _) => true });
            http.DefaultRequestHeaders.Add("api-version", "1.1");
            var codes = new List<HttpStatusCode>();
            var until = DateTime.UtcNow.AddSeconds(120);
            while (DateTime.UtcNow < until && !codes.Contains(HttpStatusCode.OK))
            {
                try { codes.Add((await http.GetAsync($"https://127.0.0.1:{port}/")).StatusCode); }
                catch (HttpRequestException) { }
                await Task.Delay(200);
            }
            lock (log) Assert.True(codes.Contains(HttpStatusCode.OK), "no 200 from / within 120 s:\n" + log);   // the log is read while the service writes it
            await whileRunning(http, () => { lock (log) return log.ToString(); });
            inProgramDir?.Invoke(dir);
        }
        finally
        {
            if (!service.HasExited) service.Kill(true);
            Directory.Delete(dir, true);
        }
    }

    internal static readonly string ThisServer = Environment.MachineName.ToLowerInvariant();
    // the classes that switch the service's static DB and configuration stamp tsysupdate later each time (the caches reload what differs)
    internal static int Switches;

    [Fact]
    public Task Start_connects_to_its_database_and_serves_its_api() => RunService(Db, Port, null, async (http, log) =>
    {
        Assert.Contains("Connected to database", log());
        Assert.Contains("Service started successfully", log());
        // the start reports the port of the appSetting ApiListenPort, the one the API answers on
        Assert.Contains($"Port {Port}, ", log());
        Assert.Contains("Job added: ServiceStatusJob", await ServiceJobsTests.Eventually(log, "Job added: ServiceStatusJob"));
        // this server's TLS configuration enables RC4 and removes DES: only RC4 is warned about
        Assert.Contains("Weak cipher enabled on this server: RC4-SHA", log());
        Assert.DoesNotContain("Weak cipher enabled on this server: !DES", log());
        // the start registers this server: the first one gets the mail server role and asset radar on (2)
        Assert.Equal($"{ThisServer}\t1\t2\t1", Sql(Db, "SELECT ServerName, Mailserver + 0, IsAssetRadarEnabled, IsFirstServer + 0 FROM tsysASServers").ToLowerInvariant());
        // and gives it the "All domains" LDAP configuration (no DNS or NetBIOS name, LDAP and LDAPS ports)
        Assert.Equal($"{ThisServer}\tNULL\tNULL\t389\t636", Sql(Db, "SELECT s.ServerName, c.Dns, c.Netbios, c.LdapPort, c.LdapsPort FROM tsysLdapConfigurations c JOIN tsysLdapConfigurationServers s ON s.LdapId = c.LdapId").ToLowerInvariant().Replace("null", "NULL"));
        // a fresh install has no version to upgrade from: the upgrade actions are only marked as done for this version
        Assert.Equal("1.0.0.0", Sql(Db, "SELECT UpgradeActionsVersion FROM TsysConfig"));
        // this machine's interfaces are listed for the asset radar, before the first run switched on but for the loopback
        Assert.Equal("lo\t127.0.0.1\t0", Sql(Db, "SELECT Name, IpMachine, EnabledForAssetRadar FROM tsysAssetRadarInterfaces WHERE Name = 'lo'"));
        // the API's version rule on the running service: 1.2 is refused
        using var newer = new HttpRequestMessage(HttpMethod.Get, $"https://127.0.0.1:{Port}/cache");
        newer.Headers.Add("api-version", "1.2");
        Assert.Equal((HttpStatusCode)426, (await http.SendAsync(newer)).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await http.GetAsync($"https://127.0.0.1:{Port}/cache")).StatusCode);
    }, WriteOpensslConf("CipherString = DEFAULT:RC4-SHA:!DES"));

    private static string WriteOpensslConf(string line)
    {
        var file = Path.GetTempFileName();
        File.WriteAllText(file, "[system_default_sect]\n" + line + "\n");
        return file;
    }

    [Fact]
    public Task A_server_joining_others_takes_their_asset_radar_mode_and_not_the_mail_role() => RunService(Db + "_second", Port + 1,
        "INSERT INTO tsysASServers (ServerName, Version, Mailserver, IsAssetRadarEnabled) VALUES ('other', '1.0.0.0', 1, 0)", (_, _) =>
        {
            // every existing server has radar off (0), so the new one is off too; the mail server stays the other one
            Assert.Equal("0\t0\t0", Sql(Db + "_second", $"SELECT IsAssetRadarEnabled, Mailserver + 0, IsFirstServer + 0 FROM tsysASServers WHERE ServerName = '{ThisServer}'"));
            Assert.Equal("other", Sql(Db + "_second", "SELECT ServerName FROM tsysASServers WHERE Mailserver = 1"));
            return Task.CompletedTask;
        });

    [Fact]
    public Task A_newer_service_runs_the_upgrade_actions_once_for_the_version_it_upgrades_from() => RunService(Db + "_upgrade", Port + 2,
        "UPDATE TsysConfig SET UpgradeActionsVersion = '0.9.0.0'; INSERT INTO tblAssets (AssetName, LsAgentVersion, LastLsAgentDirect, LastLsAgentThroughRelay) VALUES " +
        "('relayed', '9.5', '2026-01-01', '2026-02-01'), ('direct', '9.4', '2026-02-01', '2026-01-01'), ('unscanned', '9.3', NULL, NULL)", (_, log) =>
        {
            Assert.Contains("Upgraded from version 0.9.0.0 to 1.0.0.0 - finished checking negotiated terms", log());
            Assert.Equal("1.0.0.0", Sql(Db + "_upgrade", "SELECT UpgradeActionsVersion FROM TsysConfig"));
            // agent versions from before direct and relay were kept apart go under the path each asset was last scanned through
            Assert.Equal("direct\t9.4\tNULL\nrelayed\tNULL\t9.5\nunscanned\t9.3\tNULL",
                Sql(Db + "_upgrade", "SELECT AssetName, LsAgentVersionDirect, LsAgentVersionThroughRelay FROM tblAssets ORDER BY AssetName"));
            return Task.CompletedTask;
        });

    [Fact]
    public Task The_start_raises_the_built_in_deployment_conditions_to_its_version_while_the_package_is_unedited() => RunService(Db + "_conditions", 19713,
        "INSERT INTO tsysPackages (PackageID, PackageName, ChangedBy) VALUES (-18, 'built-in', 'Miletra');" +
        "INSERT INTO tsysPackageSteps (PackageStepID, PackageID, StepNr, StepType) VALUES (-30, -18, 1, 5);" +
        "INSERT INTO tsysPackageStepConditions (ConditionID, PackageStepID, ConditionTypeID, Value) VALUES (-25, -30, 4, '9.0.0.0'), (-23, -30, 4, '0.9.0.0'), (-22, -30, 4, '0.9.0.0')", async (_, log) =>
        {
            // -23 and -25 are the built-in conditions: an older value is raised to the service's 1.0.0.0, a newer one stays
            // (the start's database update may finish after the API answers)
            var conditions = await ServiceJobsTests.Eventually(
                () => Sql(Db + "_conditions", "SELECT ConditionID, Value FROM tsysPackageStepConditions ORDER BY ConditionID"), "-23\t1.0.0.0");
            Assert.True(conditions == "-25\t9.0.0.0\n-23\t1.0.0.0\n-22\t0.9.0.0", conditions + "\n" + log());
        });

    [Fact]
    public Task The_config_refresh_reloads_every_cache_it_names() => RunService(Db + "_refresh", 19710,
        "UPDATE tsysupdate SET DeploymentWizardRunCaches = NOW(), MetricsCloudSettings = NOW() - INTERVAL 1 HOUR, IomtDeduplicationRules = NOW()", async (_, log) =>
        {
            await ServiceJobsTests.Eventually(log, "Job added: ConfigRefreshJob");
            Sql(Db + "_refresh", "UPDATE tsysupdate SET DeploymentWizardRunCaches = NOW(), MetricsCloudSettings = NOW() - INTERVAL 1 HOUR, IomtDeduplicationRules = NOW()");
            // the start's refresh and the job's (each 10 s) after the change times moved
            await Task.Delay(12000);
            Assert.DoesNotContain("Error while refreshing config", log());
        });

    [Fact]
    public Task The_api_listens_on_the_port_the_start_logs_and_the_log_goes_to_the_file_gatherlogs_collects() => RunService(Db + "_port", 9591,
        $"INSERT INTO tsysASServers (ServerName, Version, Listenport) VALUES ('{ThisServer}', '1.0.0.0', 9591)", async (_, log) =>
        {
            // no ApiListenPort appSetting: the API answered on this server's tsysASServers.Listenport, the port the start reports
            Assert.Contains("Port 9591, ", await ServiceJobsTests.Eventually(log, "Service started successfully"));
        }, portSetting: false, inProgramDir: dir =>
        {
            using var file = new FileStream(Path.Combine(dir, "LsAgent.exe_Error.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            Assert.Contains("Service started successfully", new StreamReader(file).ReadToEnd());
        });

    internal static Action<string> AppSettings(string settings) => dir =>
    {
        var config = Path.Combine(dir, "PrineMex.dll.config");
        File.WriteAllText(config, File.ReadAllText(config).Replace("<appSettings>", "<appSettings>" + settings));
    };

    [Fact]
    public Task The_start_applies_a_one_shot_auto_update_setting_and_caches_the_extended_display_catalog() => RunService(Db + "_autoupdate", 19783,
        "INSERT INTO tsysAutoUpdateConfig (AutoUpdateId, AutoUpdateType, LastChanged, Days) VALUES (1, 2, '2026-01-01', '0101010');" +
        "INSERT INTO tblExtendedDisplayUni (SizeInInch) VALUES (24), (27)", async (_, log) =>
        {
            // DisableAutoUpdate turns the first row's auto update off (its days stay) and is then cleared in the program's settings
            Assert.Equal("0\t0101010\t1", Sql(Db + "_autoupdate", "SELECT AutoUpdateType, Days, LastChanged > '2026-01-01' FROM tsysAutoUpdateConfig"));
            Assert.Contains("2 rows successfully loaded into extended display cache", await ServiceJobsTests.Eventually(log, "extended display cache"));
        }, prepare: AppSettings("<add key=\"FeatureToggle.AutoUpdate\" value=\"1\" /><add key=\"FeatureToggle.ProductivityDisplays\" value=\"1\" />" +
            "<add key=\"DisableAutoUpdate\" value=\"1\" />"),
        inProgramDir: dir => Assert.Contains("<add key=\"DisableAutoUpdate\" value=\"0\" />", File.ReadAllText(Path.Combine(dir, "PrineMex.dll.config"))));

    [Fact]
    public Task Enabling_auto_update_at_start_makes_the_settings_row_the_console_would_when_there_is_none() => RunService(Db + "_autoupdate_new", 19784, null, (_, _) =>
        {
            Assert.Equal("1\t1\t0000000", Sql(Db + "_autoupdate_new", "SELECT AutoUpdateId, AutoUpdateType, Days FROM tsysAutoUpdateConfig"));
            return Task.CompletedTask;
        }, prepare: AppSettings("<add key=\"FeatureToggle.AutoUpdate\" value=\"1\" /><add key=\"EnableAutoUpdate\" value=\"1\" />"));
}
