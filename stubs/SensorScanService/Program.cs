// Stand-in for a sensor's scan service (the program is missing from the first commit), for runs and tests on this
// machine. It takes the scans the hub hands on (SensorScanServiceClient) and queues the addresses of their targets:
//   POST /scans     {sensorId, scanOptions, asChild} → {unitsOfWork}: the addresses queued, exclusions left out
//                   (400 without scan options)
//   GET  /received  the scans taken, oldest first: sensor, child flag, scan type, addresses
// Address: --urls (default http://127.0.0.1:5286, the hub's default "Sensor:ScanPort").
using System.Collections.Concurrent;
using System.Net;
using Miletra.Discovery.Common;
using Miletra.Discovery.Hub.Application.Sensors;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls(builder.Configuration["urls"] ?? "http://127.0.0.1:5286");
builder.Services.ConfigureHttpJsonOptions(o =>
{
    foreach (var converter in SensorScanServiceClientFactory.Json.Converters)
        o.SerializerOptions.Converters.Add(converter);
});
var app = builder.Build();
var received = new ConcurrentQueue<object>();

app.MapPost("/scans", (SensorScanRequest request) =>
{
    if (request.ScanOptions is null)
        return Results.BadRequest("No scan options");
    var addresses = request.ScanOptions.IpScanOptions.GetIpAddresses(true, request.ScanOptions, new DnsResolver()).Distinct().ToList();
    received.Enqueue(new
    {
        request.SensorId, request.AsChild, scanType = request.ScanOptions.ScanType.ToString(),
        addresses = addresses.Select(a => a.ToString())
    });
    return Results.Ok(new SensorScanReply(addresses.Count));
});

app.MapGet("/received", () => received.ToArray());
app.Run();

/// <summary>Host names through this machine's resolver.</summary>
internal sealed class DnsResolver : IDnsResolver
{
    public string GetIpAddressForFqdnOrHostName(string hostName)
    {
        try
        {
            return Dns.GetHostAddresses(hostName).FirstOrDefault()?.ToString();
        }
        catch (System.Net.Sockets.SocketException)
        {
            return null;
        }
    }
}

public partial class Program;
