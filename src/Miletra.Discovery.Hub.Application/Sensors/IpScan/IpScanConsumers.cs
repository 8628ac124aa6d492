// Missing product code: consumers of the scans asked of one sensor (scan-ip, scan-api); the scan goes to the sensor's
// scan service (ISensorScanServiceClient).
using Microsoft.EntityFrameworkCore;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Sensors.ApiScan;
using Miletra.Discovery.Hub.Application.Contracts.Sensors.IpScan;
using Miletra.Discovery.Hub.Persistence;

namespace Miletra.Discovery.Hub.Application.Sensors.IpScan;

public class IpScanConsumer(HubContext dbContext, ISensorScanServiceClientFactory clients) : Consumer<IpScanCommand, IpScanStartInfo>
{
    protected override async Task<Result<IpScanStartInfo>> Consume(IpScanCommand message, CancellationToken cancellationToken)
    {
        var sensor = await dbContext.Sensors.AsNoTracking().SingleOrDefaultAsync(s => s.Id == message.SensorId, cancellationToken);
        if (sensor is null)
            return Result.Fail("Sensor not found");
        if (message.ScanOptions?.IpScanOptions?.Targets is not { Count: > 0 })
            return Result.Fail("No targets to scan");
        var units = await SensorScans.Start(clients, sensor, message.ScanOptions, message.AsChild, cancellationToken);
        return units.IsFailed ? units.ToResult() : Result.Ok(new IpScanStartInfo(units.Value));
    }
}

public class ScanApiConsumer(HubContext dbContext, ISensorScanServiceClientFactory clients) : Consumer<ScanApiCommand, bool>
{
    /// <summary>True when the sensor took the scan.</summary>
    protected override async Task<Result<bool>> Consume(ScanApiCommand message, CancellationToken cancellationToken)
    {
        var sensor = await dbContext.Sensors.AsNoTracking().SingleOrDefaultAsync(s => s.Id == message.SensorId, cancellationToken);
        if (sensor is null)
            return Result.Fail("Sensor not found");
        if (message.ScanOptions is null)
            return Result.Fail("No scan options");
        var units = await SensorScans.Start(clients, sensor, message.ScanOptions, false, cancellationToken);
        return units.IsFailed ? units.ToResult() : Result.Ok(true);
    }
}
