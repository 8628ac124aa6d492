/*
 * Parameterless request answered with a list of DeleteSensorResult; it holds no data, so any two
 * instances compare equal.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using System.Collections.Generic;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors.DeleteSensors
{
    [GenerateApiEndpoint("delete-all-sensors")]
    public record DeleteAllSensorsCommand() : IRequest<List<DeleteSensorResult>>;
}
