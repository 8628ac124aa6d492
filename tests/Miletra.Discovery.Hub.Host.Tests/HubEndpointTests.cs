extern alias cloud;
extern alias sensor;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Http;
using Miletra.Discovery.Common.Tools;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Hub.Persistence.Mapping;
using Miletra.Discovery.Model;
using Miletra.Discovery.Model.IT;
using Miletra.Discovery.Model.IT.Device;
using Miletra.Discovery.Model.OT;
using Miletra.Discovery.Model.Scan;

namespace Miletra.Discovery.Hub.Host.Tests;

/// <summary>The hub's endpoints through its HTTP API; scans go to the sensor scan service stand-in in process.</summary>
public sealed class HubEndpointTests : IDisposable
{
    private readonly string _database = Path.Combine(Path.GetTempPath(), $"hub1-test-{Guid.NewGuid():N}.db");
    private readonly WebApplicationFactory<cloud::Program> _cloud = new();
    private readonly WebApplicationFactory<sensor::Program> _sensor = new();
    private readonly WebApplicationFactory<Program> _hub;
    private readonly HttpClient _client;

    static HubEndpointTests() => Environment.SetEnvironmentVariable("DOTNET_hostBuilder__reloadConfigOnChange", "false");

    public HubEndpointTests()
    {
        _hub = new WebApplicationFactory<Program>().WithWebHostBuilder(b =>
        {
            b.UseSetting("ConnectionStrings:Hub", $"Data Source={_database}");
            b.UseSetting("Config:Api", "http://localhost");
            b.UseSetting("Syncer:Api", "http://localhost");
            b.ConfigureTestServices(s =>
            {
                s.ConfigureAll<HttpClientFactoryOptions>(o => o.HttpMessageHandlerBuilderActions.Add(h => h.PrimaryHandler = _cloud.Server.CreateHandler()));
                s.Configure<HttpClientFactoryOptions>("SensorScanService", o => o.HttpMessageHandlerBuilderActions.Add(h => h.PrimaryHandler = _sensor.Server.CreateHandler()));
            });
        });
        _client = _hub.CreateClient();
    }

    public void Dispose()
    {
        _hub.Dispose();
        _sensor.Dispose();
        _cloud.Dispose();
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        foreach (var file in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(_database) + "*"))
            File.Delete(file);
    }

    private async Task Seed(Action<HubContext> change)
    {
        await using var context = await _hub.Services.GetRequiredService<IDbContextFactory<HubContext>>().CreateDbContextAsync();
        change(context);
        await context.SaveChangesAsync();
    }

    private async Task<(HttpStatusCode Status, JsonNode Body)> Post(string route, object body = null)
    {
        var response = await _client.PostAsJsonAsync("/api/" + route, body ?? new { });
        return (response.StatusCode, JsonNode.Parse(await response.Content.ReadAsStringAsync()));
    }

    private async Task<JsonNode> Ok(string route, object body = null)
    {
        var (status, json) = await Post(route, body);
        Assert.True(status == HttpStatusCode.OK, $"{route}: {status} {json}");
        return json["value"];
    }

    private async Task<string> Refused(string route, object body)
    {
        var (status, json) = await Post(route, body);
        Assert.Equal(HttpStatusCode.BadRequest, status);
        return (string)json["errors"]![0];
    }

    private static string[] Names(JsonNode list, string field = "name") => list!.AsArray().Select(n => (string)n[field]).ToArray();

    private async Task<JsonNode[]> SensorReceived() => (await _sensor.CreateClient().GetFromJsonAsync<JsonNode[]>("/received"))!;

    /// <summary>Two sensors as this machine's own (trusted without an auth code).</summary>
    private async Task<(Guid A, Guid B)> TwoSensors()
    {
        var computer = await _hub.Services.GetRequiredService<IDeviceUuidManager>().GetOrCreateMiletraDeviceUuid();
        var ids = (Guid.NewGuid(), Guid.NewGuid());
        foreach (var (id, name) in new[] { (ids.Item1, "lab-a"), (ids.Item2, "lab-b") })
            Assert.Equal("OK", (string)(await Ok("messages/CreateOrUpdateSensorCommand", new
            {
                sensorInfo = new { sensorIdentification = new { id, name, version = "2.1.0.4", computerId = computer, connectionInfo = new { ipAddress = "127.0.0.1" } } }
            }))["sensorAuthorization"]);
        return ids;
    }

    [Fact]
    public async Task Sensors_are_listed_and_removed_one_by_one()
    {
        var (a, b) = await TwoSensors();
        Assert.Equal(2, (int)await Ok("get-sensor-count"));
        Assert.Equal("lab-b", (string)(await Ok("messages/GetSensorByIdQuery", new { sensorId = b }))["name"]);
        Assert.Null(await Ok("messages/GetSensorByIdQuery", new { sensorId = Guid.NewGuid() }));
        Assert.Equal(["lab-a", "lab-b"], Names(await Ok("get-all-sensors-of-type", new { sensorType = "localagent" })));
        Assert.Equal(["localagent"], (await Ok("messages/GetAvailableSensorTypesQuery"))!.AsArray().Select(t => (string)t));

        // A scan target still points at b: the database refuses b alone; an unknown id is reported, not thrown.
        await Ok("add-scantarget", new { scanTarget = new { name = "lab", type = "IpRange", target = "10.0.0.0/30", sensorId = b } });
        var unknown = Guid.NewGuid();
        var results = (await Ok("delete-sensors", new { sensorIdsToDelete = new[] { b, unknown } }))!.AsArray();
        Assert.Equal([false, false], results.Select(r => (bool)r["isSuccess"]));
        Assert.Contains("FOREIGN KEY", (string)results[0]["errorMessage"]);
        Assert.Equal("Sensor not found", (string)results[1]["errorMessage"]);

        await Ok("report-sensor-uninstall", new { sensorId = a });
        Assert.Equal("Sensor not found", await Refused("report-sensor-uninstall", new { sensorId = a }));
        await Ok("delete-scantargets", new { scanTargetIds = Array.Empty<Guid>(), sensorIds = new[] { b } });
        Assert.True((bool)(await Ok("delete-all-sensors"))![0]!["isSuccess"]);
        Assert.Equal(0, (int)await Ok("get-sensor-count"));
    }

    [Fact]
    public async Task Scan_targets_are_checked_listed_triggered_on_their_sensor_and_deleted()
    {
        var (a, _) = await TwoSensors();
        var office = (string)(await Ok("add-scantarget", new { scanTarget = new { name = "office", type = "IpRange", target = "127.0.0.1-127.0.0.3", sensorId = a } }))!["id"];
        await Ok("add-scantarget", new { scanTarget = new { name = "spare", type = "IpRange", target = "10.9.0.0/24", source = "Imported" } });
        Assert.Contains("not an IP address range", await Refused("add-scantarget", new { scanTarget = new { name = "bad", type = "IpRange", target = "10.0.0.9-10.0.0.1" } }));
        Assert.Contains("already exists", await Refused("add-scantarget", new { scanTarget = new { name = "office", type = "IpRange", target = "10.0.0.1" } }));
        Assert.Equal("Sensor not found", await Refused("add-scantarget", new { scanTarget = new { name = "x", type = "IpRange", target = "10.0.0.1", sensorId = Guid.NewGuid() } }));

        Assert.Equal(["office", "spare"], Names(await Ok("get-all-scantarget-configurations")));
        Assert.Equal(["spare"], Names(await Ok("get-all-scantarget-configurations", new { filterOnSources = new[] { "Imported" } })));
        Assert.Equal(["office"], Names(await Ok("get-all-scantarget-configurations", new { filterOnSensorType = "localagent" })));

        await Ok("trigger-scantarget", new { scanTargetId = office });
        var scan = Assert.Single(await SensorReceived());
        Assert.Equal(a.ToString(), (string)scan["sensorId"]);
        Assert.Equal(["127.0.0.1", "127.0.0.2", "127.0.0.3"], scan["addresses"]!.AsArray().Select(x => (string)x));
        Assert.Contains("has no sensor", await Refused("trigger-scantarget", new { scanTargetId = (string)(await Ok("get-all-scantarget-configurations"))![1]!["id"] }));
        Assert.Equal("Scan target not found", await Refused("trigger-scantarget", new { scanTargetId = Guid.NewGuid() }));

        Assert.Contains("not found", await Refused("delete-scantargets", new { scanTargetIds = new[] { Guid.Parse(office), Guid.NewGuid() }, sensorIds = Array.Empty<Guid>() }));
        await Ok("delete-scantargets", new { scanTargetIds = new[] { office }, sensorIds = Array.Empty<Guid>() });
        Assert.Equal(["spare"], Names(await Ok("get-all-scantarget-configurations")));
    }

    [Fact]
    public async Task A_scan_target_links_the_stored_schedules_and_protocols_it_names()
    {
        var (schedule, protocol) = (Guid.NewGuid(), Guid.NewGuid());
        await Seed(c =>
        {
            c.Schedules.Add(new Schedule { Id = schedule, Name = "weekly" });
            c.ProtocolConfigs.Add(new ProtocolConfig { Id = protocol, Name = "Modbus" });
        });
        await Ok("add-scantarget", new { scanTarget = new { name = "plant", type = "IpRange", target = "10.3.0.1", schedules = new[] { new { id = schedule } }, protocols = new[] { new { id = protocol } } } });
        var target = (await Ok("get-all-scantarget-configurations"))![0]!;
        Assert.Equal(("weekly", "Modbus"), ((string)target["schedules"]![0]!["name"], (string)target["protocols"]![0]!["name"]));
    }

    [Fact]
    public async Task Link_rows_keep_the_ids_their_own_columns_name()
    {
        var (target, credential) = (Guid.NewGuid(), Guid.NewGuid());
        await Seed(c =>
        {
            c.ScanTargetConfigurations.Add(new ScanTargetConfiguration { Id = target, Name = "t", Schedules = [new Schedule { Id = Guid.NewGuid(), Name = "s" }] });
            c.ScanCredentials.Add(new DbCredential { Id = credential, Name = "c", Properties = "{}", Tags = [new Miletra.Discovery.Model.CredentialVault.DbCredentialTag { Id = Guid.NewGuid(), Name = "prod" }] });
        });
        await using var context = await _hub.Services.GetRequiredService<IDbContextFactory<HubContext>>().CreateDbContextAsync();
        Assert.Equal(target, Assert.Single(context.Set<ScanTargetSchedule>()).ScanTargetId);
        Assert.Equal(credential, Assert.Single(context.Set<ScanCredentialTagDbCredential>()).ScanCredentialId);
    }

    [Fact]
    public async Task A_sensor_on_an_IPv6_address_gets_its_scans()
    {
        var id = Guid.NewGuid();
        var computer = await _hub.Services.GetRequiredService<IDeviceUuidManager>().GetOrCreateMiletraDeviceUuid();
        await Ok("messages/CreateOrUpdateSensorCommand", new { sensorInfo = new { sensorIdentification = new { id, name = "v6", computerId = computer, connectionInfo = new { ipAddress = "::1" } } } });
        Assert.True((bool)await Ok("scan-api", new { sensorId = id, scanOptions = new { } }));
        Assert.Equal(id.ToString(), (string)Assert.Single(await SensorReceived())["sensorId"]);
    }

    [Fact]
    public async Task Scans_asked_of_a_sensor_reach_its_scan_service()
    {
        var (a, b) = await TwoSensors();
        var started = await Ok("scan-ip", new
        {
            sensorId = b, asChild = true,
            scanOptions = new
            {
                exclusions = new[] { "127.0.0.2" },
                ipScanOptions = new { targets = new object[] { new { type = "IpAddressRange", ipAddressRange = "127.0.0.1-127.0.0.4" }, new { type = "IpAddress", ipAddress = "10.0.0.7" } } }
            }
        });
        Assert.Equal(4, (int)started!["unitsOfWork"]);
        Assert.True((bool)await Ok("scan-api", new { sensorId = a, scanOptions = new { scannerType = "Unix" } }));
        var received = await SensorReceived();
        Assert.Equal([b.ToString(), a.ToString()], received.Select(r => (string)r["sensorId"]));
        Assert.True((bool)received[0]["asChild"]);
        Assert.Equal(["127.0.0.1", "127.0.0.3", "127.0.0.4", "10.0.0.7"], received[0]["addresses"]!.AsArray().Select(x => (string)x));

        Assert.Equal("Sensor not found", await Refused("scan-ip", new { sensorId = Guid.NewGuid(), scanOptions = new { } }));
        Assert.Equal("No targets to scan", await Refused("scan-ip", new { sensorId = a, scanOptions = new { } }));
        using var offline = _hub.WithWebHostBuilder(h => h.UseSetting("Sensor:ScanPort", "9").ConfigureTestServices(s =>
            s.Configure<HttpClientFactoryOptions>("SensorScanService", o => o.HttpMessageHandlerBuilderActions.Add(x => x.PrimaryHandler = new SocketsHttpHandler()))));
        var response = await offline.CreateClient().PostAsJsonAsync("/api/scan-api", new { sensorId = a, scanOptions = new { } });
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Contains("Scan not handed to sensor lab-a", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Credentials_are_added_updated_and_listed_by_type()
    {
        var id = Guid.NewGuid();
        await Ok("add-or-update-db-credential", new { updatedOrNewScanCredential = new { id, name = "ssh-root", properties = "{\"u\":\"root\"}", credentialTypes = "Password" }, isNewCredential = true });
        await Ok("add-or-update-db-credential", new { updatedOrNewScanCredential = new { name = "ssh-key", properties = "{\"k\":1}", credentialTypes = "Rsakey" }, isNewCredential = true });
        await Ok("add-or-update-db-credential", new { updatedOrNewScanCredential = new { id, name = "ssh-admin", properties = "{\"u\":\"admin\"}", credentialTypes = "Password" }, isNewCredential = false });
        Assert.Contains("already exists", await Refused("add-or-update-db-credential", new { updatedOrNewScanCredential = new { name = "ssh-key", properties = "{}" }, isNewCredential = true }));
        Assert.Equal("The credential already exists", await Refused("add-or-update-db-credential", new { updatedOrNewScanCredential = new { id, name = "other", properties = "{}" }, isNewCredential = true }));
        Assert.Equal("Credential not found", await Refused("add-or-update-db-credential", new { updatedOrNewScanCredential = new { id = Guid.NewGuid(), name = "new", properties = "{}" }, isNewCredential = false }));
        // A cloud credential's values are not visible here: its update keeps the stored ones.
        await Ok("add-or-update-db-credential", new { updatedOrNewScanCredential = new { id, name = "ssh-admin", properties = "", credentialTypes = "Password", cloudId = "c-1" }, isNewCredential = false, isCloudCredential = true });

        var all = await Ok("get-all-db-credentials");
        Assert.Equal(["ssh-admin", "ssh-key"], Names(all));
        Assert.Equal(("{\"u\":\"admin\"}", "c-1"), ((string)all![0]!["properties"], (string)all[0]!["cloudId"]));
        Assert.Equal(["ssh-key"], Names(await Ok("get-all-db-credentials", new { types = "Rsakey, LapsAdministrator" })));
    }

    [Fact]
    public async Task Protocol_configs_and_schedules_are_read_and_a_config_updated()
    {
        var s7 = Guid.NewGuid();
        await Seed(c =>
        {
            c.Protocols.AddRange(new Protocol { Id = Guid.NewGuid(), Name = "S7", Configurable = true }, new Protocol { Id = Guid.NewGuid(), Name = "Arp", Configurable = false });
            c.ProtocolConfigs.AddRange(new ProtocolConfig { Id = s7, Name = "S7", Port = 102 }, new ProtocolConfig { Id = Guid.NewGuid(), Name = "Arp" });
            c.Schedules.Add(new Schedule { Id = Guid.NewGuid(), Name = "nightly", CronInfo = new CronInfo { Expression = "0 2 * * *" } });
        });

        Assert.Equal(["S7"], Names(await Ok("get-all-ot-protocols", new { isConfigurable = true })));
        Assert.Equal(["Arp"], Names(await Ok("get-all-ot-protocols", new { isConfigurable = false })));
        await Ok("update-protocol", new { protocolConfig = new { id = s7, name = "S7", enabled = true, port = 1102 } });
        var config = (await Ok("get-all-ot-protocols", new { isConfigurable = true }))![0]!;
        Assert.Equal((true, 1102), ((bool)config["enabled"], (int)config["port"]));
        Assert.Equal("Protocol config not found", await Refused("update-protocol", new { protocolConfig = new { id = Guid.NewGuid() } }));

        Assert.Equal("0 2 * * *", (string)(await Ok("get-all-schedules"))![0]!["cronInfo"]!["expression"]);
    }

    [Fact]
    public async Task Devices_are_read_with_their_scan_data_and_rescanned_on_their_sensor()
    {
        var (a, _) = await TwoSensors();
        var device = Guid.NewGuid();
        await Seed(c => c.Devices.Add(new Device
        {
            Id = device,
            DeviceScanMetadata = new DeviceScanMetadata { SensorId = a, IpAddress = "127.0.0.9" },
            DeviceScanSections = [new DeviceScanSection { Id = 1, ScanSectionKey = "OperatingSystem", Data = "{\"name\":\"Debian\"}" }]
        }));

        Assert.Single((await Ok("get-all-devices"))!.AsArray());
        Assert.Equal("127.0.0.9", (string)(await Ok("get-device", new { deviceId = device }))!["deviceScanMetadata"]!["ipAddress"]);
        Assert.Equal("{\"OperatingSystem\":{\"name\":\"Debian\"}}", (string)await Ok("get-device-scan-data-as-json", new { deviceId = device }));
        Assert.Equal("Device not found", await Refused("get-device", new { deviceId = Guid.NewGuid() }));

        await Ok("scan-devices", new { deviceIds = new[] { device } });
        Assert.Equal(["127.0.0.9"], Assert.Single(await SensorReceived())["addresses"]!.AsArray().Select(x => (string)x));
        Assert.Equal("No devices found", await Refused("scan-devices", new { deviceIds = new[] { Guid.NewGuid() } }));
    }

    [Fact]
    public async Task Discovery_results_are_found_by_source_search_and_page()
    {
        await Seed(c =>
        {
            foreach (var (source, name, ip) in new[] { ("vcenter", "esx01", "10.1.0.11"), ("vcenter", "esx02", "10.1.0.12"), ("vcenter", "vc", "10.1.0.2"), ("xen", "xen01", "10.2.0.5") })
                c.ApiScanResults.Add(new ApiScanResult { Id = Guid.NewGuid(), Source = source, Name = name, IpAddress = ip });
            c.ActiveDirectoryUsers.Add(new ActiveDirectoryUser { Id = Guid.NewGuid(), Source = "lab.local", Name = "alice" });
            c.ActiveDirectoryGroups.Add(new ActiveDirectoryGroup { Id = Guid.NewGuid(), Source = "lab.local", Name = "admins" });
            c.ActiveDirectoryUsers.Add(new ActiveDirectoryUser { Id = Guid.NewGuid(), Source = "other", Name = "bob" });
        });

        Assert.Equal(["esx01", "esx02", "vc"], Names(await Ok("get-all-discovery-results", new { discoveryResultsSource = "vcenter" })));
        Assert.Equal(["esx02"], Names(await Ok("get-all-discovery-results", new { discoveryResultsSource = "vcenter", searchPattern = "esx", pagingInfo = new { page = 2, pageSize = 1 } })));
        Assert.Equal(["vc"], Names(await Ok("get-all-discovery-results", new { discoveryResultsSource = "vcenter", searchPattern = "10.1.0.2" })));
        var count = await Ok("get-discovery-results-count");
        Assert.Equal((4, 2), ((int)count!["item1"], (int)count["item2"]));

        var ad = await Ok("get-all-discovery-ad-results", new { discoveryResultsSource = "lab.local" });
        Assert.Equal([("admins", true), ("alice", false)], ad!.AsArray().Select(r => ((string)r["name"], (bool)r["isGroup"])));
        Assert.Equal(3, (int)await Ok("get-discovery-ad-results-count"));
    }
}
