// Missing product code: consumers of the device jobs (get-all-devices, get-device, get-device-scan-data-as-json,
// scan-devices). A device rescan goes to the sensor that scanned it, at the address it was reached at.
using System.Net;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Devices;
using Miletra.Discovery.Hub.Application.Sensors;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Model.IT.Device;
using Miletra.Discovery.Model.Scan.ScanOptions;

namespace Miletra.Discovery.Hub.Application.Devices;

internal static class DeviceQueries
{
    public static IQueryable<Device> WithDetails(this HubContext dbContext) => dbContext.Devices.AsNoTracking()
        .Include(d => d.DeviceFingerprint).Include(d => d.DeviceScanMetadata).Include(d => d.DeviceScanSections);
}

public class GetAllDevicesConsumer(HubContext dbContext) : Consumer<GetAllDevicesQuery, List<Device>>
{
    protected override async Task<Result<List<Device>>> Consume(GetAllDevicesQuery message, CancellationToken cancellationToken)
        => Result.Ok(await dbContext.WithDetails().ToListAsync(cancellationToken));
}

public class GetDeviceConsumer(HubContext dbContext) : Consumer<GetDeviceQuery, Device>
{
    protected override async Task<Result<Device>> Consume(GetDeviceQuery message, CancellationToken cancellationToken)
        => await dbContext.WithDetails().SingleOrDefaultAsync(d => d.Id == message.DeviceId, cancellationToken) is { } device
            ? Result.Ok(device)
            : Result.Fail("Device not found");
}

public class GetDeviceScanDataAsJsonConsumer(HubContext dbContext) : Consumer<GetDeviceScanDataAsJsonQuery, string>
{
    /// <summary>The device's scan sections as one JSON object: section key → its data.</summary>
    protected override async Task<Result<string>> Consume(GetDeviceScanDataAsJsonQuery message, CancellationToken cancellationToken)
    {
        var device = await dbContext.WithDetails().SingleOrDefaultAsync(d => d.Id == message.DeviceId, cancellationToken);
        if (device is null)
            return Result.Fail("Device not found");
        var sections = device.DeviceScanSections.ToDictionary(s => s.ScanSectionKey,
            s => string.IsNullOrEmpty(s.Data) ? (JsonElement?)null : JsonDocument.Parse(s.Data).RootElement);
        return Result.Ok(JsonSerializer.Serialize(sections));
    }
}

public class ScanDevicesConsumer(HubContext dbContext, ISensorScanServiceClientFactory clients) : Consumer<ScanDevicesCommand>
{
    protected override async Task<Result> Consume(ScanDevicesCommand message, CancellationToken cancellationToken)
    {
        var ids = (message.DeviceIds ?? []).ToList();
        var devices = await dbContext.WithDetails().Where(d => ids.Contains(d.Id)).ToListAsync(cancellationToken);
        if (devices.Count == 0)
            return Result.Fail("No devices found");
        var unreachable = devices.Where(d => d.DeviceScanMetadata?.SensorId is null || !IPAddress.TryParse(d.DeviceScanMetadata.IpAddress, out _)).ToList();
        if (unreachable.Count > 0)
            return Result.Fail($"No sensor or address known for device(s): {string.Join(", ", unreachable.Select(d => d.Id))}");

        var results = new List<Result>();
        foreach (var group in devices.GroupBy(d => d.DeviceScanMetadata.SensorId!.Value))
        {
            var sensor = await dbContext.Sensors.AsNoTracking().SingleOrDefaultAsync(s => s.Id == group.Key, cancellationToken);
            if (sensor is null)
            {
                results.Add(Result.Fail($"Sensor {group.Key} not found"));
                continue;
            }
            var scanOptions = new ScanOptions { ScanType = ScanType.ManualScan };   // the only trigger (MANUAL)
            scanOptions.IpScanOptions.Targets.AddRange(group.Select(d => ScanTargetInfo.CreateInstance(IPAddress.Parse(d.DeviceScanMetadata.IpAddress))));
            results.Add((await SensorScans.Start(clients, sensor, scanOptions, false, cancellationToken)).ToResult());
        }
        return Result.Merge([.. results]);
    }
}
