/*
 * Immutable per-sensor outcome that pairs a sensor's id, name and type with a success flag and an
 * error message that may be null.
 */
using System;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors.DeleteSensors
{
    public record DeleteSensorResult(Guid SensorId, string SensorName, string SensorType, bool IsSuccess, string? ErrorMessage);
}
