/*
 * Request that carries the ids of the sensors to delete and is answered with a list of
 * DeleteSensorResult records.
 */
using System;
using System.Collections.Generic;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors.DeleteSensors
{
    /// <summary>
    /// The ids are stored as an IEnumerable, so a deferred query is run again on each read, and
    /// record equality compares the sequence reference rather than the ids.
    /// </summary>
    [GenerateApiEndpoint("delete-sensors")]
    public record DeleteSensorsCommand(IEnumerable<Guid> SensorIdsToDelete) : IRequest<List<DeleteSensorResult>>;
}
