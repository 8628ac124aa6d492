/*
 * Query wrapping a single SensorRequest and expecting a SensorConfiguration as its response.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors
{
    public record GetSensorConfigurationQuery(SensorRequest SensorRequest) : IRequest<SensorConfiguration>;
}
