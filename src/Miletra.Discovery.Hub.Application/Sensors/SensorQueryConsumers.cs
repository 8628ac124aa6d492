// Missing product code: consumers of the sensor queries (count, by id, by type, the types in use).
using Microsoft.EntityFrameworkCore;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Sensors;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Sensors;

public class GetSensorCountConsumer(HubContext dbContext) : Consumer<GetSensorCountQuery, int>
{
    protected override async Task<Result<int>> Consume(GetSensorCountQuery message, CancellationToken cancellationToken)
        => Result.Ok(await dbContext.Sensors.CountAsync(cancellationToken));
}

public class GetSensorByIdConsumer(HubContext dbContext) : Consumer<GetSensorByIdQuery, Sensor?>
{
    /// <summary>An unknown id answers null (the message's result is nullable).</summary>
    protected override async Task<Result<Sensor?>> Consume(GetSensorByIdQuery message, CancellationToken cancellationToken)
        => Result.Ok<Sensor?>(await dbContext.Sensors.AsNoTracking().SingleOrDefaultAsync(s => s.Id == message.SensorId, cancellationToken));
}

public class GetSensorsOfTypeConsumer(HubContext dbContext) : Consumer<GetSensorsOfTypeQuery, IEnumerable<Sensor>>
{
    protected override async Task<Result<IEnumerable<Sensor>>> Consume(GetSensorsOfTypeQuery message, CancellationToken cancellationToken)
        => Result.Ok<IEnumerable<Sensor>>(await dbContext.Sensors.AsNoTracking()
            .Where(s => s.SensorType == message.SensorType).OrderBy(s => s.Name).ToListAsync(cancellationToken));
}

public class GetAvailableSensorTypesConsumer(HubContext dbContext) : Consumer<GetAvailableSensorTypesQuery, List<SensorType>>
{
    /// <summary>The types of the sensors registered with the hub.</summary>
    protected override async Task<Result<List<SensorType>>> Consume(GetAvailableSensorTypesQuery message, CancellationToken cancellationToken)
        => Result.Ok(await dbContext.Sensors.Select(s => s.SensorType).Distinct().OrderBy(t => t).ToListAsync(cancellationToken));
}
