/*
 * Declares the request records for creating and validating sensor auth codes, authenticating a
 * sensor on a computer, and importing sensors. Each record implements IRequest, typed with a
 * result where one is returned.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors;

public record AddSensorAuthCodeCommand(int ExpirationDays) : IRequest;

/// <summary>
/// Of these four commands, only this one carries the endpoint attribute, with Cached set to true
/// and CanBeAnonymous set to false.
/// </summary>
[GenerateApiEndpoint("validate-sensor-auth-code", Cached: true, CanBeAnonymous: false)]
public record ValidateSensorAuthCodeCommand(string SensorAuthCode) : IRequest<SensorAuthorization>;

public record ValidateSensorAuthenticationCommand(Guid SensorId, Guid ComputerId) : IRequest;

public record ImportSensorsCommand(ExportData Data) : IRequest<List<Sensor>>;
