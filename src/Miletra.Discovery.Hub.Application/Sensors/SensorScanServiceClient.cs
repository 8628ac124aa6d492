// Missing product code: the hub's client of a sensor's scan service (Communication.OT.ISensorScanServiceClient). A scan
// goes to the sensor at the address it registered with, port "Sensor:ScanPort" (default 5286):
//   POST /scans  {sensorId, scanOptions, asChild}  →  {unitsOfWork}
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Configuration;
using Miletra.Discovery.Common.Converters.JsonConverters;
using Miletra.Discovery.Communication.OT;
using Miletra.Discovery.Model;
using Miletra.Discovery.Model.Scan.ScanOptions;

namespace Miletra.Discovery.Hub.Application.Sensors;

public record SensorScanRequest(Guid SensorId, ScanOptions ScanOptions, bool AsChild);

public record SensorScanReply(int UnitsOfWork);

public interface ISensorScanServiceClientFactory
{
    ISensorScanServiceClient Create(Sensor sensor);
}

public class SensorScanServiceClientFactory(IHttpClientFactory httpClientFactory, IConfiguration configuration) : ISensorScanServiceClientFactory
{
    public const string HttpClientName = "SensorScanService";

    public static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web)
    {
        Converters = { new IPAddressJsonConverter(), new IPAddressRangeJsonConverter(), new JsonStringEnumConverter() }
    };

    public ISensorScanServiceClient Create(Sensor sensor)
        => new SensorScanServiceClient(httpClientFactory.CreateClient(HttpClientName), sensor,
            new UriBuilder("http", sensor.IpAddress.ToString(), configuration.GetValue("Sensor:ScanPort", 5286), "scans").Uri);   // an IPv6 address in brackets
}

public class SensorScanServiceClient(HttpClient httpClient, Sensor sensor, Uri address) : ISensorScanServiceClient
{
    public Guid SensorId => sensor.Id;

    public async Task<int> StartScan(ScanOptions scanOptions, bool asChild, CancellationToken cancellationToken)
    {
        using var response = await httpClient.PostAsJsonAsync(address, new SensorScanRequest(sensor.Id, scanOptions, asChild), SensorScanServiceClientFactory.Json, cancellationToken);
        if (!response.IsSuccessStatusCode)
            throw new HttpRequestException($"Sensor {sensor.Name} refused the scan: HTTP {(int)response.StatusCode} {await response.Content.ReadAsStringAsync(cancellationToken)}");
        var reply = await response.Content.ReadFromJsonAsync<SensorScanReply>(SensorScanServiceClientFactory.Json, cancellationToken);
        return reply?.UnitsOfWork ?? 0;
    }
}

internal static class SensorScans
{
    /// <summary>Hands the scan to the sensor; a sensor that can't be reached or refuses fails the result.</summary>
    public static async Task<Result<int>> Start(ISensorScanServiceClientFactory clients, Sensor sensor, ScanOptions scanOptions, bool asChild, CancellationToken cancellationToken)
    {
        try
        {
            return Result.Ok(await clients.Create(sensor).StartScan(scanOptions, asChild, cancellationToken));
        }
        catch (HttpRequestException e)
        {
            return Result.Fail($"Scan not handed to sensor {sensor.Name}: {e.Message}");
        }
    }
}
