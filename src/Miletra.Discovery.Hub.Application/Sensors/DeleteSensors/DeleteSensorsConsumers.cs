// Missing product code: consumers of the sensor removals (delete-sensors, delete-all-sensors, report-sensor-uninstall).
// Each sensor is removed on its own, so one the database refuses (a scan target still points at it: the relation does
// not cascade) fails alone with its reason; the cloud then gets the new installation info (sensor count).
using MassTransit.Mediator;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Sensors.DeleteSensors;
using Miletra.Discovery.Hub.Application.Contracts.Syncing;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Model.Syncing;

namespace Miletra.Discovery.Hub.Application.Sensors.DeleteSensors;

internal static class SensorRemoval
{
    public static async Task<List<DeleteSensorResult>> Delete(HubContext dbContext, IMediator mediator, ILogger logger, IEnumerable<Guid> sensorIds, CancellationToken cancellationToken)
    {
        var results = new List<DeleteSensorResult>();
        foreach (var id in sensorIds.Distinct())
        {
            var sensor = await dbContext.Sensors.SingleOrDefaultAsync(s => s.Id == id, cancellationToken);
            if (sensor is null)
            {
                results.Add(new DeleteSensorResult(id, "", "", false, "Sensor not found"));
                continue;
            }
            dbContext.Sensors.Remove(sensor);
            try
            {
                await dbContext.SaveChangesAsync(cancellationToken);
                results.Add(new DeleteSensorResult(id, sensor.Name ?? "", sensor.SensorType.ToString(), true, null));
            }
            catch (DbUpdateException e)
            {
                dbContext.Entry(sensor).State = EntityState.Detached;
                logger.LogWarning("Sensor {SensorId} not deleted: {Error}", id, e.InnerException?.Message ?? e.Message);
                results.Add(new DeleteSensorResult(id, sensor.Name ?? "", sensor.SensorType.ToString(), false, e.InnerException?.Message ?? e.Message));
            }
        }
        if (results.Any(r => r.IsSuccess))
            await mediator.Send(new SyncInstallationToCloudCommand(InstallationMessageType.InstallationInfo), cancellationToken);
        return results;
    }
}

public class DeleteSensorsConsumer(HubContext dbContext, IMediator mediator, ILogger<DeleteSensorsConsumer> logger)
    : Consumer<DeleteSensorsCommand, List<DeleteSensorResult>>
{
    protected override async Task<Result<List<DeleteSensorResult>>> Consume(DeleteSensorsCommand message, CancellationToken cancellationToken)
        => Result.Ok(await SensorRemoval.Delete(dbContext, mediator, logger, message.SensorIdsToDelete ?? [], cancellationToken));
}

public class DeleteAllSensorsConsumer(HubContext dbContext, IMediator mediator, ILogger<DeleteAllSensorsConsumer> logger)
    : Consumer<DeleteAllSensorsCommand, List<DeleteSensorResult>>
{
    protected override async Task<Result<List<DeleteSensorResult>>> Consume(DeleteAllSensorsCommand message, CancellationToken cancellationToken)
        => Result.Ok(await SensorRemoval.Delete(dbContext, mediator, logger, await dbContext.Sensors.Select(s => s.Id).ToListAsync(cancellationToken), cancellationToken));
}

/// <summary>A sensor reports that it was uninstalled: the hub forgets it.</summary>
public class ReportUninstallConsumer(HubContext dbContext, IMediator mediator, ILogger<ReportUninstallConsumer> logger) : Consumer<ReportUninstallCommand>
{
    protected override async Task<Result> Consume(ReportUninstallCommand message, CancellationToken cancellationToken)
    {
        var result = (await SensorRemoval.Delete(dbContext, mediator, logger, [message.SensorId], cancellationToken)).Single();
        return result.IsSuccess ? Result.Ok() : Result.Fail(result.ErrorMessage);
    }
}
