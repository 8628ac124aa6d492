/*
 * Declares eight sensor query records, each implementing IRequest with its result type. They cover
 * counts, lists, lookups by id or by type, available types, connection state and status text.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors;

/// <summary>
/// Only three of these queries (count, all sensors, sensors of a type) carry GenerateApiEndpoint,
/// each with its own name string.
/// </summary>
[GenerateApiEndpoint("get-sensor-count")]
public record GetSensorCountQuery : IRequest<int>;

[GenerateApiEndpoint("get-all-sensors")]
public record GetAllSensorsQuery : IRequest<IEnumerable<Sensor>>;

/// <summary>
/// The nullable Sensor? result lets this lookup complete with null rather than a sensor.
/// </summary>
public record GetSensorByIdQuery(Guid SensorId) : IRequest<Sensor?>;

public record HasSensorOfTypeQuery(SensorType SensorType) : IRequest<bool>;

[GenerateApiEndpoint("get-all-sensors-of-type")]
public record GetSensorsOfTypeQuery(SensorType SensorType) : IRequest<IEnumerable<Sensor>>;

public record GetAvailableSensorTypesQuery : IRequest<List<SensorType>>;

public record IsSensorConnectedQuery(Guid SensorId) : IRequest<bool>;

public record GetSensorStatusQuery(Guid SensorId) : IRequest<string>;
