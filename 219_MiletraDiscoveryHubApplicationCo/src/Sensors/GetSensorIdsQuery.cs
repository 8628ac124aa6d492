using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors
{
    // Returns all the ids of all the sensors.
    // If the sensor type is provided, only the ids of the sensors with said type will be returned.
    public record GetSensorIdsQuery(SensorType? SensorType = null) : IRequest<List<Guid>>;
}
