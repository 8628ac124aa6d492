/*
 * Query carrying several sensor ids, answered with a dictionary that maps each sensor id to its IP
 * address ranges.
 */
using Miletra.Discovery.Common.Messaging;
using NetTools;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors
{
    public record GetIpRangesForSensorsQuery(IEnumerable<Guid> SensorIds) : IRequest<Dictionary<Guid, IEnumerable<IPAddressRange>>>;
}
