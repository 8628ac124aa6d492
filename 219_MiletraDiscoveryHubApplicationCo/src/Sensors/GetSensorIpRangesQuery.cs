/*
 * IP range query for one sensor; SensorId is nullable, so it can be sent without one.
 */
using Miletra.Discovery.Common.Messaging;
using NetTools;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors
{
    public record GetSensorIpRangesQuery(Guid? SensorId) : IRequest<IEnumerable<IPAddressRange>>;
}
