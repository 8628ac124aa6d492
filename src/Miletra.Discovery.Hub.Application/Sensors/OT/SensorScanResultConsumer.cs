// Missing half of 218's partial SensorScanResultConsumer: the devices an OT sensor found in the racks it read become
// (or update) assets of the hub, marked as needing a sync.
using Miletra.Discovery.Hub.Application.Contracts.Sensors.OT;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Model.OT;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Miletra.Discovery.Hub.Application.Sensors.OT.ResultHandling.Consumers;

public partial class SensorScanResultConsumer(HubContext dbContext, ILogger<SensorScanResultConsumer> logger)
{
    protected override async Task<Result> Consume(SensorScanResultCommand message, CancellationToken cancellationToken)
    {
        var count = 0;
        foreach (var device in (message.SensorScanResults ?? []).SelectMany(r => GetScannedDevices(r.Racks)))
        {
            var asset = await FindAsset(device, cancellationToken);
            if (asset is null)
            {
                asset = new Asset { Id = Guid.NewGuid() };
                dbContext.Assets.Add(asset);
            }

            asset.Name = device.Name ?? asset.Name;
            asset.IPAddress = device.IpAddress ?? asset.IPAddress;
            asset.Mac = device.Mac ?? asset.Mac;
            asset.SerialNumber = device.SerialNumber ?? asset.SerialNumber;
            asset.SyncStatus = DataSyncStatus.RequiresSyncing;
            count++;
        }

        await dbContext.SaveChangesAsync(cancellationToken);
        logger.LogInformation("Sensor scan results stored: {Count} device(s)", count);
        return Result.Ok();
    }

    /// <summary>The stored asset with the device's serial number, else its MAC address, else its IP address.</summary>
    private async Task<Asset> FindAsset(Miletra.Discovery.Model.OT.SensorModel.ScannedDeviceInfo device, CancellationToken cancellationToken)
    {
        var local = dbContext.Assets.Local;
        if (!string.IsNullOrEmpty(device.SerialNumber))
            return local.FirstOrDefault(a => a.SerialNumber == device.SerialNumber)
                   ?? await dbContext.Assets.FirstOrDefaultAsync(a => a.SerialNumber == device.SerialNumber, cancellationToken);
        if (!string.IsNullOrEmpty(device.Mac))
            return local.FirstOrDefault(a => a.Mac == device.Mac)
                   ?? await dbContext.Assets.FirstOrDefaultAsync(a => a.Mac == device.Mac, cancellationToken);
        if (!string.IsNullOrEmpty(device.IpAddress))
            return local.FirstOrDefault(a => a.IPAddress == device.IpAddress)
                   ?? await dbContext.Assets.FirstOrDefaultAsync(a => a.IPAddress == device.IpAddress, cancellationToken);
        return null;
    }
}
