using System.Diagnostics;
using System.IO.Abstractions;
using System.Reflection;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Logging.Testing;
using Miletra.OnPremise.AutoUpdate.BL;
using Miletra.OnPremise.AutoUpdate.FileHandling;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.Service;
using Miletra.OnPremise.AutoUpdate.Shared.FileVerification;
using Miletra.OnPremise.AutoUpdate.Shared.ServiceControl;
using Miletra.OnPremise.AutoUpdate.Utilities;
using Miletra.Stubs.UpdateServer;
using MySqlConnector;

namespace Miletra.OnPremise.AutoUpdate.Tests;

/// <summary>
/// One update round each (AutoUpdateService.RunUpdateProcess, on the host as Configuration.ConfigureApplication builds it)
/// against stubs/UpdateServer, a test installation, the file-backed registry and services of stubs/AutoUpdateWindows,
/// and the MariaDB database miletra_test_autoupdate.
/// </summary>
public sealed class UpdateRoundTests : IAsyncLifetime
{
    private const string Db = "miletra_test_autoupdate";
    private const string ConnectionString = $"Server=127.0.0.1;Port=3306;Database={Db};User ID=miletra;Password=miletra";
    private static readonly string Host = Environment.MachineName.ToLowerInvariant();
    private static bool _databaseCreated;

    private readonly string _dir = Directory.CreateTempSubdirectory("autoupdate-test").FullName;
    private Microsoft.AspNetCore.Builder.WebApplication _server;
    private string _url;
    private IHost _host;

    private string Install => Path.Combine(_dir, "install");
    private string Server => Path.Combine(_dir, "server");
    private string WebVer => File.ReadAllText(Path.Combine(Install, "Website", "web.ver")).Trim();

    public async Task InitializeAsync()
    {
        if (!_databaseCreated)
        {
            Run("bash", Path.Combine(RepoRoot(), "db", "create.sh"), Db);
            _databaseCreated = true;
        }
        await Sql($"""
            DELETE FROM tsysAutoUpdateHistory; DELETE FROM tsysAutoUpdateSubcomponent; DELETE FROM tsysAutoUpdateVersion;
            DELETE FROM tsysAutoUpdateFile; DELETE FROM tsysAutoUpdateConfig; DELETE FROM tsysASServers; DELETE FROM tsysWebsiteInstall;
            UPDATE TsysConfig SET Firstrun = 0;
            INSERT INTO tsysASServers (ServerName, Version, ListenPort, ServiceLastPolled, EnableProxy) VALUES ('{Host}', '10.1.0.1', 0, UTC_TIMESTAMP(), 0);
            INSERT INTO tsysAutoUpdateConfig (AutoUpdateId, AvailableUpdateInstallationTimeFrameStart, AutoUpdateType, LastChanged,
              IsAutoUpdateTriggeredByUser, IsFetcherCheckingForUpdates, PrimaryServer, Days) VALUES (1, NOW(), 1, NOW(), 1, 1, '{Host}', '1111111');
            """);

        Directory.CreateDirectory(Path.Combine(Install, "Service"));
        Directory.CreateDirectory(Path.Combine(Install, "Website"));
        File.WriteAllText(Path.Combine(Install, "Service", "PrineMex.exe"), "service");
        File.WriteAllText(Path.Combine(Install, "Website", "web.ver"), "WebSite Version=10.1.0.1\n");
        File.WriteAllText(Path.Combine(Install, "Service", "Prinemex.dll.config"),
            $"""<?xml version="1.0"?><configuration><connectionStrings><add name="miletra" connectionString="{ConnectionString}" /></connectionStrings></configuration>""");
        var registry = Path.Combine(_dir, "registry.reg");
        File.WriteAllText(registry, $"""
            [HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Miletra_is1]
            "InstallLocation"="{Install}"
            "DisplayVersion"="10.1.0.1"
            "Inno Setup CodeFile: WebInstMode"="wimBuildIn"
            [HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\prinemex]
            "ImagePath"="sleep 600"
            [HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\IISExpressSVC]
            "ImagePath"="sleep 600"
            """);
        Environment.SetEnvironmentVariable("MILETRA_REGISTRY_FILE", registry);

        _server = UpdateServer.Create(Server, "http://127.0.0.1:0");
        await _server.StartAsync();
        _url = _server.Urls.Single();
        UpdateServer.Publish(Server, _url, "10.1.0.1", "1500");

        var builder = Microsoft.Extensions.Hosting.Host.CreateDefaultBuilder().ConfigureAppConfiguration(c => c.AddInMemoryCollection(new Dictionary<string, string>
        {
            ["VersionApi:EndpointUrl"] = _url, ["VersionApi:Channel"] = "stable",
            ["appSettings:PhoneHomeUrl"] = _url + "/installation.aspx",
            ["BackupOptions:TargetDirectory"] = Path.Combine(_dir, "backup"),
            ["DownloadOptions:DownloadFolder"] = Path.Combine(_dir, "downloads"),
        })).ConfigureLogging(l => l.AddFakeLogging());
        Configuration.Configuration.ConfigureApplication(builder);
        _host = builder.Build();
        foreach (var name in new[] { "prinemex", "IISExpressSVC" })
            await Services.GetService(name).Start();
    }

    public async Task DisposeAsync()
    {
        foreach (var name in new[] { "prinemex", "IISExpressSVC" })
            await Services.GetService(name).Stop();
        _host.Dispose();
        await _server.DisposeAsync();
        Directory.Delete(_dir, true);
    }

    private IServiceControllerProvider Services => _host.Services.GetRequiredService<IServiceControllerProvider>();

    private IReadOnlyList<FakeLogRecord> Logs() => _host.Services.GetFakeLogCollector().GetSnapshot();

    private int ServicePid(string name) => int.Parse(File.ReadAllText(Path.Combine(_dir, "services", name + ".pid")));

    /// <summary>One round as AutoUpdateService.ExecuteAsync runs it once the database is reachable.</summary>
    private async Task RunRound()
    {
        var cache = _host.Services.GetRequiredService<IMemoryCache>();
        cache.Set("conn", ConnectionString);
        var service = _host.Services.GetServices<IHostedService>().OfType<AutoUpdateService>().Single();
        typeof(AutoUpdateService).GetField("_verifyUpdateDelay", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(service, TimeSpan.Zero);
        var installation = _host.Services.GetRequiredService<IMiletraInstallationInformationProvider>().GetInstalledMiletraInfo();
        var installs = await _host.Services.GetRequiredService<IMiletraInstallsManager>().GetAllInstallsInUseAsync(CancellationToken.None);
        await service.RunUpdateProcess(installs, installation, CancellationToken.None);
    }

    private static async Task<List<(string Version, string Status, string Description)>> History()
    {
        await using var c = new MySqlConnection(ConnectionString);
        await c.OpenAsync();
        await using var cmd = new MySqlCommand("SELECT Version, Status, Description FROM tsysAutoUpdateHistory ORDER BY AutoUpdateHistoryId", c);
        await using var r = await cmd.ExecuteReaderAsync();
        var rows = new List<(string, string, string)>();
        while (await r.ReadAsync()) rows.Add((r.GetString(0), r.GetString(1), r.GetString(2)));
        return rows;
    }

    [Fact]
    public async Task NewVersion_IsDownloadedCheckedBackedUpAndInstalled()
    {
        UpdateServer.Publish(Server, _url, "10.2.0.2", "1500");
        var pidBefore = ServicePid("prinemex");

        await RunRound();

        Assert.Equal("WebSite Version=10.2.0.2", WebVer);
        Assert.Equal("WebSite Version=10.1.0.1", File.ReadAllText(Path.Combine(_dir, "backup", "Miletra", "Website", "web.ver")).Trim());
        Assert.NotEqual(pidBefore, ServicePid("prinemex"));
        Assert.Equal(ServiceStatus.Running, Services.GetService("prinemex").Status);
        var history = await History();
        Assert.Contains(("10.2.0.2", "Installed", "Installed"), history);
        Assert.Contains("ver=u10.2.0.2", File.ReadAllText(Path.Combine(Server, "phonehome.log")));
    }

    [Fact]
    public async Task NoInstallation_IsReportedAsSuch()
    {
        // A registry without the product's uninstall key: the round stops at "not installed" (no connection string).
        var registry = Environment.GetEnvironmentVariable("MILETRA_REGISTRY_FILE");
        Environment.SetEnvironmentVariable("MILETRA_REGISTRY_FILE", Path.Combine(_dir, "none.reg"));
        var service = _host.Services.GetServices<IHostedService>().OfType<AutoUpdateService>().Single();
        try
        {
            await service.StartAsync(CancellationToken.None);
            for (var i = 0; i < 100 && !Logs().Any(IsRoundError); i++) await Task.Delay(100);
            await service.StopAsync(CancellationToken.None);
        }
        finally { Environment.SetEnvironmentVariable("MILETRA_REGISTRY_FILE", registry); }

        Assert.Equal("Miletra is not installed or could not be detected.", Logs().First(IsRoundError).Message);
        static bool IsRoundError(FakeLogRecord r) => r.Level == LogLevel.Error && r.Category == typeof(AutoUpdateService).FullName;
    }

    [Fact]
    public async Task WrongHash_IsRefusedBeforeAnythingIsTouched()
    {
        UpdateServer.Publish(Server, _url, "10.2.0.2", "1510", new string('0', 64));
        var pidBefore = ServicePid("prinemex");

        await RunRound();

        Assert.Equal("WebSite Version=10.1.0.1", WebVer);
        Assert.Equal(pidBefore, ServicePid("prinemex"));
        var history = await History();
        Assert.Contains(("10.2.0.2", "Aborted", "Hash of download file did not match."), history);
        Assert.DoesNotContain(history, h => h.Status == "Updating");
        Assert.False(File.Exists(Path.Combine(_dir, "downloads", "miletra-10.2.0.2.sh")));
    }

    [Fact]
    public async Task NoNewerVersion_InstallsNothing()
    {
        await RunRound();

        Assert.Equal("WebSite Version=10.1.0.1", WebVer);
        // With one server the installed version is not fetched for other servers to follow.
        Assert.DoesNotContain(await History(), h => h.Status is "Updating" or "Downloading" or "Downloaded");
        Assert.False(Directory.Exists(Path.Combine(_dir, "backup")));
        Assert.False(Directory.Exists(Path.Combine(_dir, "downloads")));
        Assert.DoesNotContain(Logs(), r => r.Message == "Manual update required, auto-update is not possible");
    }

    [Fact]
    public async Task SchemaChange_IsNotInstalledWhenTheDatabaseBackupFails()
    {
        // The login may back up the database (IS_SRVROLEMEMBER/HAS_PERMS_BY_NAME over MariaDB's privileges),
        // so the backup is taken; BACKUP DATABASE has no MariaDB form and fails, and the update stops there.
        UpdateServer.Publish(Server, _url, "10.2.0.2", "1510");

        await RunRound();

        Assert.Equal("WebSite Version=10.1.0.1", WebVer);
        var history = await History();
        Assert.Contains(("10.2.0.2", "ManualUpdateRequired", "Update was unsuccessful"), history);
        Assert.DoesNotContain(history, h => h.Status == "Installed" && h.Version == "10.2.0.2");
        Assert.Contains(Logs(), r => r.Message.StartsWith("Failed to take backup."));
        Assert.Equal(ServiceStatus.Running, Services.GetService("prinemex").Status);
    }

    [Fact]
    public async Task Proxy_IsReadFromTheServerOptionsOnceTheDatabaseIsKnown()
    {
        await Sql("UPDATE tsysASServers SET EnableProxy = 1, ProxyName = 'proxy.fix1.test', ProxyPort = 3128");
        var proxy = _host.Services.GetRequiredService<UpdateWebProxy>();
        var target = new Uri("https://download.miletra.com");

        Assert.Equal(HttpClient.DefaultProxy.GetProxy(target), proxy.GetProxy(target));
        _host.Services.GetRequiredService<IMemoryCache>().Set("conn", ConnectionString);

        Assert.Equal("proxy.fix1.test:3128", proxy.GetProxy(target)?.Authority);
        Assert.DoesNotContain(Logs(), r => r.Level >= LogLevel.Error);
    }

    [Fact]
    public void DownloadClient_LogsTheTimeoutItUses()
    {
        _host.Services.GetRequiredService<IFileDownloadManager>();

        Assert.Contains(Logs(), r => r.Message.StartsWith("FileDownloadManager initialized. HttpClient Timeout: 00:20:00,"));
    }

    [Fact]
    public async Task Secondary_InstallsTheInstallerThePrimaryStoredInTheDatabase()
    {
        // As primary of two servers this server installs 10.2.0.2 and keeps its installer in tsysAutoUpdateFile.
        await Sql("INSERT INTO tsysASServers (ServerName, Version, ListenPort, ServiceLastPolled, EnableProxy) VALUES ('prim', '10.1.0.1', 0, UTC_TIMESTAMP(), 0)");
        UpdateServer.Publish(Server, _url, "10.2.0.2", "1500");
        await RunRound();
        // Back at 10.1.0.1 without the download, it follows 'prim', which installed 10.2.0.2.
        File.WriteAllText(Path.Combine(Install, "Website", "web.ver"), "WebSite Version=10.1.0.1\n");
        var registry = Path.Combine(_dir, "registry.reg");
        File.WriteAllText(registry, File.ReadAllText(registry).Replace("10.2.0.2", "10.1.0.1"));
        Directory.Delete(Path.Combine(_dir, "downloads"), true);
        await Sql("UPDATE tsysAutoUpdateConfig SET PrimaryServer = 'prim', IsAutoUpdateTriggeredByUser = 1; UPDATE tsysASServers SET Version = '10.2.0.2' WHERE ServerName = 'prim';" +
                  "INSERT INTO tsysAutoUpdateHistory (Version, Description, ScanServer, InstallationDate, Status) VALUES ('10.2.0.2', 'Installed', 'prim', NOW(), 'Installed')");

        await RunRound();

        Assert.Equal("WebSite Version=10.2.0.2", WebVer);
    }

    [Fact]
    public async Task FailingInstaller_IsRolledBack()
    {
        UpdateServer.Publish(Server, _url, "10.2.0.2", "1500", exitCode: 3);

        await RunRound();

        Assert.Equal("WebSite Version=10.1.0.1", WebVer);
        var history = await History();
        Assert.Contains(("10.2.0.2", "Reverted", "The auto-update rolled back the update."), history);
        Assert.Contains(("10.2.0.2", "ManualUpdateRequired", "Update was unsuccessful"), history);
        Assert.Equal(ServiceStatus.Running, Services.GetService("prinemex").Status);
    }

    private static string RepoRoot()
    {
        var dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "db", "create.sh"))) dir = Path.GetDirectoryName(dir)!;
        return dir;
    }

    private static void Run(string file, params string[] args)
    {
        var start = new ProcessStartInfo(file) { RedirectStandardError = true };
        foreach (var a in args) start.ArgumentList.Add(a);
        using var p = Process.Start(start)!;
        var error = p.StandardError.ReadToEnd();
        p.WaitForExit();
        if (p.ExitCode != 0) throw new InvalidOperationException(error);
    }

    private static async Task Sql(string sql)
    {
        await using var c = new MySqlConnection(ConnectionString + ";AllowUserVariables=true");
        await c.OpenAsync();
        await new MySqlCommand(sql, c).ExecuteNonQueryAsync();
    }

}

/// <summary>The rules an update round rests on: version compare, when the database is backed up, the SHA-256 check.</summary>
public class UpdateRuleTests
{
    [Theory]
    [InlineData("10.1.0.1", "10.2.0.2", true)]
    [InlineData("10.2.0.2", "10.1.0.1", false)]
    [InlineData("10.2.0.2", "10.2.0.2", false)]
    [InlineData("10.9.0.0", "10.10.0.0", true)]
    public void VersionCompare(string current, string offered, bool higher) =>
        Assert.Equal(higher, VersionUtils.IsNewVersionHigher(current, offered).Value);

    [Fact]
    public void VersionCompare_FailsOnUnreadableVersion() => Assert.True(VersionUtils.IsNewVersionHigher("10.1", "next").IsFailed);

    [Theory]
    [InlineData(false, "1500", "1510", true)]
    [InlineData(false, "1500", "1500", false)]
    [InlineData(true, "1500", "1510", false)]
    [InlineData(false, null, "1510", true)]
    public void DatabaseBackup_OnlyWhenTheSchemaChanges(bool localDb, string current, string next, bool required) =>
        Assert.Equal(required, AutoUpdateManager.IsDatabaseBackupRequired(localDb, current, next));

    [Theory]
    [InlineData("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", true)]
    [InlineData("BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD", true)]
    [InlineData("0000000000000000000000000000000000000000000000000000000000000000", false)]
    public async Task HashCheck(string hash, bool matches)
    {
        var file = Path.GetTempFileName();
        File.WriteAllText(file, "abc");
        var result = await new FileVerifier(new FileSystem(), NullLogger<FileVerifier>.Instance).VerifyChecksum(file, hash);
        File.Delete(file);
        Assert.Equal(matches, result.Value);
    }
}
