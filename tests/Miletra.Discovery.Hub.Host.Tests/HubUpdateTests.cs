extern alias cloud;
using System.IO.Compression;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Http;

namespace Miletra.Discovery.Hub.Host.Tests;

/// <summary>
/// The hub's update as its host wires it (223's update services, 222's ExecuteSelfUpdate, the update check), against the
/// cloud stand-in in process; the installed hub is a folder made per test, its service a "sleep" process.
/// </summary>
public sealed class HubUpdateTests : IDisposable
{
    private const string FlagFile = "Miletra.CommandLineActionManager.Discovery.exe.update";
    private readonly string _root = Path.Combine(Path.GetTempPath(), $"dupd-hubupdate-{Guid.NewGuid():N}");
    private readonly WebApplicationFactory<cloud::Program> _cloud = new();
    private readonly WebApplicationFactory<Program> _hub;

    private string Installed => Path.Combine(_root, "hub");
    private string Backups => Path.Combine(_root, "backup");

    public HubUpdateTests()
    {
        Directory.CreateDirectory(Path.Combine(Installed, "conf"));
        File.WriteAllText(Path.Combine(Installed, "Miletra.Discovery.Hub"), "v1");
        File.WriteAllText(Path.Combine(Installed, "conf", "ConfigUpdate.json"), "{\"InstallationId\":\"7d7c1a52-3b9e-4c41-8f0e-2d5d8e7c9a11\"}");
        _hub = new WebApplicationFactory<Program>().WithWebHostBuilder(b =>
        {
            b.UseSetting("ConnectionStrings:Hub", $"Data Source={Path.Combine(_root, "hub.db")}");
            b.UseSetting("Config:Api", "http://localhost");
            b.UseSetting("Syncer:Api", "http://localhost");
            b.UseSetting("Services:HubPath", Path.Combine(Installed, "Miletra.Discovery.Hub"));
            b.UseSetting("Backup:TargetDirectory", Backups);
            b.UseSetting("Update:DownloadFolder", Path.Combine(_root, "LsUpdate"));
            b.UseSetting("Update:CheckForUpdateInterval", "00:00:02");
            b.UseSetting("Update:CheckForNewVersionInterval", "1.00:00:00");
            b.UseSetting("ServiceControl:MiletraDiscoveryHub", "sleep 60");
            b.UseSetting("ServiceControl:PidFolder", Path.Combine(_root, "pid"));
            b.ConfigureTestServices(s => s.ConfigureAll<HttpClientFactoryOptions>(o =>
                o.HttpMessageHandlerBuilderActions.Add(h => h.PrimaryHandler = _cloud.Server.CreateHandler())));
        });
        _hub.CreateClient();
    }

    public void Dispose()
    {
        var pid = Path.Combine(_root, "pid", "MiletraDiscoveryHub.pid");
        if (File.Exists(pid))
            try { System.Diagnostics.Process.GetProcessById(int.Parse(File.ReadAllText(pid))).Kill(); } catch (ArgumentException) { }
        _hub.Dispose();
        _cloud.Dispose();
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        Directory.Delete(_root, true);
    }

    /// <summary>Publishes hub 1.2.0 in the stand-in: the new hub file and the installer the file check looks for.</summary>
    private async Task Publish(string sha256 = null)
    {
        using var zip = new MemoryStream();
        using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            foreach (var (name, content) in new[] { ("Miletra.Discovery.Hub", "v2"), ("MiletraDiscoveryHub.msi", "installer") })
                await using (var entry = archive.CreateEntry(name).Open())
                    await entry.WriteAsync(System.Text.Encoding.UTF8.GetBytes(content));
        var response = await _cloud.CreateClient().PostAsJsonAsync("/api/update/publish",
            new { product = "hub", version = "1.2.0", fileName = "MiletraDiscoveryHub_1.2.0+linux.zip", content = Convert.ToBase64String(zip.ToArray()), sha256 });
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
    }

    private async Task<JsonElement[]> CloudReceived() => await _cloud.CreateClient().GetFromJsonAsync<JsonElement[]>("/received");

    private async Task<global::FluentResults.Result<NuGet.Versioning.SemanticVersion>> CheckAndUpdate() =>
        await _hub.Services.GetRequiredService<HubUpdateCheck>().CheckAndUpdate(CancellationToken.None);

    [Fact]
    public async Task Trigger_update_hub_downloads_verifies_backs_up_and_installs_the_newer_version()
    {
        await Publish();

        var trigger = await _hub.CreateClient().PostAsJsonAsync("/api/trigger-update-hub", new { });
        Assert.Equal(HttpStatusCode.OK, trigger.StatusCode);
        Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), FlagFile)));

        var progress = Array.Empty<int>();
        for (var i = 0; i < 150 && !progress.Contains(1); i++)
        {
            await Task.Delay(200);
            progress = (await CloudReceived()).Where(r => r.GetProperty("kind").GetString() == "update-progress")
                .Select(r => r.GetProperty("progress").GetProperty("status").GetInt32()).ToArray();
        }

        Assert.Equal([0, 1], progress); // PreExecScript, then Done
        Assert.Equal(["update-check", "update-download"], (await CloudReceived()).Select(r => r.GetProperty("kind").GetString()).Take(2));
        Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), FlagFile)));
        Assert.Equal("v2", File.ReadAllText(Path.Combine(Installed, "Miletra.Discovery.Hub")));
        var backup = Assert.Single(Directory.GetFiles(Backups, "*.zip"));
        using var saved = ZipFile.OpenRead(backup);
        Assert.Contains(saved.Entries, e => e.FullName == "conf/ConfigUpdate.json");
        Assert.Empty(Directory.GetFiles(Path.Combine(_root, "LsUpdate")));
        Assert.True(File.Exists(Path.Combine(_root, "pid", "MiletraDiscoveryHub.pid")));
    }

    [Fact]
    public async Task A_package_with_another_checksum_is_rejected_and_nothing_is_replaced()
    {
        await Publish(sha256: new string('0', 64));

        var result = await CheckAndUpdate();

        Assert.True(result.IsFailed);
        Assert.Contains("did not correspond with the expected hash", result.Errors[0].Message);
        Assert.Equal("v1", File.ReadAllText(Path.Combine(Installed, "Miletra.Discovery.Hub")));
        Assert.False(Directory.Exists(Backups));
    }

    [Fact]
    public async Task Too_little_disk_space_for_the_backup_fails_the_prerequisite()
    {
        // A sparse file: its length (what the backup would need) is far beyond this disk's free space, its blocks are none.
        using (var big = File.Create(Path.Combine(Installed, "data.bin")))
            big.SetLength(new DriveInfo("/").TotalSize * 2);
        await Publish();

        var result = await CheckAndUpdate();

        Assert.True(result.IsFailed);
        Assert.StartsWith("Available disk space:", result.Errors[0].Message);
        Assert.Equal("v1", File.ReadAllText(Path.Combine(Installed, "Miletra.Discovery.Hub")));
        Assert.False(Directory.Exists(Backups));
    }
}
