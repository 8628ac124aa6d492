// Missing product code: the hub's IDeviceUuidManager. This machine's device id is the ComputerId of the hub's HubConfig
// row, made the first time it is asked for.
using Microsoft.EntityFrameworkCore;
using Miletra.Discovery.Common.Tools;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Sensors;

public class DeviceUuidManager(IDbContextFactory<HubContext> contextFactory) : IDeviceUuidManager
{
    private static readonly SemaphoreSlim Lock = new(1, 1);

    public async Task<Guid> GetOrCreateMiletraDeviceUuid(CancellationToken cancellationToken = default)
    {
        await Lock.WaitAsync(cancellationToken);
        try
        {
            await using var context = await contextFactory.CreateDbContextAsync(cancellationToken);
            var config = await context.HubConfigs.FirstOrDefaultAsync(cancellationToken);
            if (config is null)
            {
                config = new HubConfig { Id = Guid.NewGuid() };
                context.HubConfigs.Add(config);
            }
            if (config.ComputerId == Guid.Empty)
            {
                config.ComputerId = Guid.NewGuid();
                await context.SaveChangesAsync(cancellationToken);
            }
            return config.ComputerId;
        }
        finally
        {
            Lock.Release();
        }
    }
}
