extern alias cloud;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Http;
using Miletra.Discovery.Common.Tools;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Model;
using Miletra.Discovery.Model.Proto.Events;

namespace Miletra.Discovery.Hub.Host.Tests;

/// <summary>The hub as its host starts it, on a temporary SQLite file, with the cloud stand-in in process.</summary>
public sealed class HubTests : IDisposable
{
    private readonly string _database = Path.Combine(Path.GetTempPath(), $"hub-test-{Guid.NewGuid():N}.db");
    private readonly WebApplicationFactory<cloud::Program> _cloud = new();
    private readonly WebApplicationFactory<Program> _hub;
    private readonly HttpClient _client;

    static HubTests()
    {
        // The settings files are read once: no file watchers (their number is limited per user).
        Environment.SetEnvironmentVariable("DOTNET_hostBuilder__reloadConfigOnChange", "false");
    }

    public HubTests()
    {
        _hub = new WebApplicationFactory<Program>().WithWebHostBuilder(b =>
        {
            b.UseSetting("ConnectionStrings:Hub", $"Data Source={_database}");
            b.UseSetting("Config:Api", "http://localhost");
            b.UseSetting("Syncer:Api", "http://localhost");
            b.ConfigureTestServices(s => s.ConfigureAll<HttpClientFactoryOptions>(o =>
                o.HttpMessageHandlerBuilderActions.Add(h => h.PrimaryHandler = _cloud.Server.CreateHandler())));
        });
        _client = _hub.CreateClient();
    }

    public void Dispose()
    {
        _hub.Dispose();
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

    private async Task<List<Sensor>> StoredSensors()
    {
        await using var context = await _hub.Services.GetRequiredService<IDbContextFactory<HubContext>>().CreateDbContextAsync();
        return await context.Sensors.AsNoTracking().ToListAsync();
    }

    private static object Sensor(Guid id, Guid computerId, string deviceName = "lab01", string version = "2.1.0.4", string authCode = null) => new
    {
        sensorInfo = new
        {
            sensorIdentification = new
            {
                id, name = "lab-sensor", version, deviceName, deviceOs = "Debian 12", domain = "lab.local", computerId,
                sensorAuthCode = authCode, connectionInfo = new { ipAddress = "127.0.0.1", macAddress = "00:1a:2b:3c:4d:5e" }
            }
        }
    };

    private async Task<(HttpStatusCode Status, JsonNode Body)> Post(string route, object body = null)
    {
        var response = await _client.PostAsJsonAsync(route, body ?? new { });
        return (response.StatusCode, JsonNode.Parse(await response.Content.ReadAsStringAsync()));
    }

    private async Task<string> Register(object sensor)
    {
        var (status, body) = await Post("/api/messages/CreateOrUpdateSensorCommand", sensor);
        Assert.Equal(HttpStatusCode.OK, status);
        return (string)body["value"]?["sensorAuthorization"];
    }

    private async Task<Guid> ThisMachine() => await _hub.Services.GetRequiredService<IDeviceUuidManager>().GetOrCreateMiletraDeviceUuid();

    private async Task<JsonElement[]> CloudReceived() => await _cloud.CreateClient().GetFromJsonAsync<JsonElement[]>("/received");

    [Fact]
    public async Task A_sensor_registers_updates_and_reads_back()
    {
        var id = Guid.NewGuid();
        var computer = await ThisMachine();

        Assert.Equal("OK", await Register(Sensor(id, computer)));
        Assert.Equal("OK", await Register(Sensor(id, computer)));
        Assert.Equal("OK", await Register(Sensor(id, computer, deviceName: "lab02", version: "2.2.0.1")));

        var (status, body) = await Post("/api/get-all-sensors");
        Assert.Equal(HttpStatusCode.OK, status);
        var sensor = Assert.Single(body["value"]!.AsArray());
        Assert.Equal(id.ToString(), (string)sensor["id"]);
        Assert.Equal("lab02", (string)sensor["deviceName"]);
        Assert.Equal("2.2.0.1", (string)sensor["version"]);
        Assert.Equal("127.0.0.1", (string)sensor["ipAddress"]);
        Assert.Equal("00:1A:2B:3C:4D:5E", (string)sensor["macAddress"]);
        Assert.Equal("Idle", (string)sensor["status"]);
    }

    [Fact]
    public async Task A_sensor_of_another_machine_needs_a_valid_auth_code()
    {
        Assert.Equal(HttpStatusCode.OK, (await Post("/api/messages/AddSensorAuthCodeCommand", new { expirationDays = 7 })).Status);
        var key = (await Post("/api/messages/GetSensorAuthCodeQuery")).Body["value"]!;
        var code = (string)JsonNode.Parse((string)key["properties"])!["Code"];
        await Seed(c => c.AuthKeys.Add(new AuthKey
        {
            Id = Guid.NewGuid(), AuthKeyType = "SensorAuthCode",
            Properties = JsonSerializer.Serialize(new { Code = "EXPIRED", ExpiresAt = DateTimeOffset.UtcNow.AddDays(-1) })
        }));

        Assert.Equal("UntrustedDevice", await Register(Sensor(Guid.NewGuid(), Guid.NewGuid())));
        Assert.Equal("UntrustedDevice", await Register(Sensor(Guid.NewGuid(), Guid.NewGuid(), authCode: "WRONG")));
        Assert.Equal("UntrustedDevice", await Register(Sensor(Guid.NewGuid(), Guid.NewGuid(), authCode: "EXPIRED")));
        Assert.Empty(await StoredSensors());

        var accepted = Guid.NewGuid();
        Assert.Equal("OK", await Register(Sensor(accepted, Guid.NewGuid(), authCode: code)));
        Assert.Equal(accepted, Assert.Single(await StoredSensors()).Id);
    }

    [Fact]
    public async Task Requests_the_hub_cannot_take_are_answered_as_such()
    {
        var (status, body) = await Post("/api/messages/CreateOrUpdateSensorCommand", new { sensorInfo = new { } });
        Assert.Equal(HttpStatusCode.OK, status);              // the consumer's soft failure: Ok without a value
        Assert.Null(body["value"]);
        Assert.Empty(await StoredSensors());

        var invalid = await _client.PostAsync("/api/messages/CreateOrUpdateSensorCommand", new StringContent("{\"sensorInfo\":", System.Text.Encoding.UTF8, "application/json"));
        Assert.Equal(HttpStatusCode.BadRequest, invalid.StatusCode);

        Assert.Equal(HttpStatusCode.BadRequest, (await Post("/api/validate-sensor-auth-code", new { sensorAuthCode = "NOPE" })).Status);
    }

    [Fact]
    public async Task A_linked_hub_sends_sensor_events_and_installation_info_to_the_cloud()
    {
        var id = Guid.NewGuid();
        var computer = await ThisMachine();
        Assert.Equal("OK", await Register(Sensor(Guid.NewGuid(), computer)));
        Assert.Empty(await CloudReceived());                      // not linked: nothing leaves the hub

        await Seed(c => c.CloudConfigurations.Add(new CloudConfiguration
            { Id = Guid.NewGuid(), AccessToken = "site-token", Status = CloudConfigurationStatus.Linked }));
        Assert.Equal("OK", await Register(Sensor(id, computer)));
        Assert.Equal("OK", await Register(Sensor(id, computer)));                     // nothing changed: no event
        Assert.Equal("OK", await Register(Sensor(id, computer, deviceName: "lab02")));

        var received = await CloudReceived();
        var events = received.Where(r => r.GetProperty("kind").GetString() == "data-sync")
            .Select(r => SensorEvent.Parser.ParseFrom(Convert.FromBase64String(r.GetProperty("data").GetString()))).ToList();
        Assert.Equal([Miletra.Discovery.Model.Proto.Events.Action.Created, Miletra.Discovery.Model.Proto.Events.Action.Updated], events.Select(e => e.Action));
        Assert.All(events, e => Assert.Equal(id.ToString(), e.Id));
        Assert.Equal("lab02", events[1].DeviceName);

        var installation = Assert.Single(received, r => r.GetProperty("kind").GetString() == "installation-info");
        Assert.Equal("site-token", installation.GetProperty("token").GetString());
        Assert.Equal(2, installation.GetProperty("request").GetProperty("sensorCount").GetInt32());
    }

    [Fact]
    public async Task A_sensor_is_kept_when_the_cloud_cannot_be_reached()
    {
        using var hub = _hub.WithWebHostBuilder(b => b.UseSetting("Syncer:Api", "http://127.0.0.1:9").UseSetting("Config:Api", "http://127.0.0.1:9")
            .ConfigureTestServices(s => s.ConfigureAll<HttpClientFactoryOptions>(o => o.HttpMessageHandlerBuilderActions.Add(h => h.PrimaryHandler = new SocketsHttpHandler()))));
        await using (var context = await hub.Services.GetRequiredService<IDbContextFactory<HubContext>>().CreateDbContextAsync())
        {
            context.CloudConfigurations.Add(new CloudConfiguration { Id = Guid.NewGuid(), AccessToken = "t", Status = CloudConfigurationStatus.Linked });
            await context.SaveChangesAsync();
        }
        var computer = await hub.Services.GetRequiredService<IDeviceUuidManager>().GetOrCreateMiletraDeviceUuid();

        var response = await hub.CreateClient().PostAsJsonAsync("/api/messages/CreateOrUpdateSensorCommand", Sensor(Guid.NewGuid(), computer));

        Assert.Equal("OK", (string)JsonNode.Parse(await response.Content.ReadAsStringAsync())!["value"]!["sensorAuthorization"]);
        Assert.Single(await StoredSensors());
    }

    [Fact]
    public async Task Scan_targets_import_from_csv_and_refused_lines_are_listed()
    {
        var csv = string.Join("\n", "Name,Type,Target", "office,IpRange,192.168.10.0/24", "bad,Printer,10.0.0.1", "", "office,IpRange,10.0.0.0/8", "");

        var (status, body) = await Post("/api/messages/ImportScanTargetsCommand", new { scanTargetsToImportRaw = csv });

        Assert.Equal(HttpStatusCode.OK, status);
        var errors = body["value"]!.AsArray().Select(e => (string)e).ToList();
        Assert.Equal(3, errors.Count);
        Assert.Contains("line 2", errors[0]);
        Assert.Equal("Error parsing line 3", errors[1]);
        Assert.Contains("already exists", errors[2]);
        await using var context = await _hub.Services.GetRequiredService<IDbContextFactory<HubContext>>().CreateDbContextAsync();
        var target = Assert.Single(context.ScanTargetConfigurations);
        Assert.Equal(("office", "192.168.10.0/24"), (target.Name, target.Target));
    }

    [Fact]
    public async Task Devices_an_OT_sensor_found_in_nested_racks_become_assets_once()
    {
        var scan = new
        {
            sensorScanResults = new[]
            {
                new
                {
                    racks = new[]
                    {
                        new
                        {
                            slots = new[]
                            {
                                new
                                {
                                    foundDevices = new[]
                                    {
                                        new { name = "plc", serialNumber = "S-1", ipAddress = "10.0.0.5", rackConfig = new[] { new { slots = new[] { new { foundDevices = new[] { new { name = "io", serialNumber = "S-2" } } } } } } }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        };

        Assert.Equal(HttpStatusCode.OK, (await Post("/api/messages/SensorScanResultCommand", scan)).Status);
        Assert.Equal(HttpStatusCode.OK, (await Post("/api/messages/SensorScanResultCommand", scan)).Status);

        await using var context = await _hub.Services.GetRequiredService<IDbContextFactory<HubContext>>().CreateDbContextAsync();
        Assert.Equal(["io", "plc"], context.Assets.Select(a => a.Name).OrderBy(n => n).ToList());
    }
}
