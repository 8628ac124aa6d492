/*
 * Handles a request to register or refresh an OT sensor. An existing sensor, found by its
 * identification Id, has its mutable fields overwritten and is saved, and a cloud sync event is
 * published only when CheckForAndApplyUpdates reports changes. An unknown sensor must first pass
 * ValidateSensorAuthorization; it is then inserted with default settings and saved, followed by a
 * created-sensor sync and an installation-info sync. Every path, including a caught exception,
 * returns a success result, so callers learn of a refusal only through the SensorAuthorization
 * value.
 */
using System.Net;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Common.Tools;
using Miletra.Discovery.Hub.Application.Contracts.Sensors;
using Miletra.Discovery.Hub.Application.Contracts.Sensors.OT;
using Miletra.Discovery.Hub.Application.Contracts.Syncing;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Model;
using Miletra.Discovery.Model.Proto.Events;
using Miletra.Discovery.Model.Syncing;
using Miletra.FluentResults;
using Miletra.IT.Model;
using MassTransit;
using MassTransit.Mediator;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Miletra.Discovery.Model.SensorIdentificationInfo;

namespace Miletra.Discovery.Hub.Application.Sensors.OT.Status.Consumers
{
    public class CreateOrUpdateSensorConsumer(
        HubContext dbContext,
        IMediator mediator,
        IDeviceUuidManager deviceUuidManager,
        ILogger<CreateOrUpdateSensorConsumer> logger) : Consumer<CreateOrUpdateSensorCommand, GetOrCreateSensorResponse>
    {
        private readonly HubContext _dbContext = dbContext;
        private readonly MassTransit.Mediator.IMediator _mediator = mediator;
        private readonly IDeviceUuidManager _deviceUuidManager = deviceUuidManager;
        private readonly ILogger<CreateOrUpdateSensorConsumer> _logger = logger;

        /// <summary>
        /// Returns OK when the sensor was updated or created, the refusing status when a new sensor
        /// fails authorization, and no response value when an exception was caught.
        /// </summary>
        protected override async Task<Result<GetOrCreateSensorResponse>> Consume(CreateOrUpdateSensorCommand message, CancellationToken cancellationToken)
        {
            try
            {
                var sensorInfo = message.SensorInfo;
                // Lookup is by SensorIdentification.Id alone; a match takes the update branch and
                // skips authorization entirely, so only first-time registration is checked.
                if (_dbContext.TryGetSensor(sensorInfo.SensorIdentification.Id, out Sensor sensor))
                {
                    // The Updated event is built before the fields below are overwritten;
                    // CheckForAndApplyUpdates later receives the changed sensor, and its return
                    // value decides whether anything is synced.
                    SensorEvent sensorEvent = sensor.ToSensorEvent(Model.Proto.Events.Action.Updated);
                    _logger.LogDebug("Sensor {SensorId} already exists, checking for changes...", sensor.Id);

                    // Update mutable properties
                    sensor.LastContact = DateTimeOffset.UtcNow;
                    // With no ConnectionInfo, the IP becomes IPAddress.None and the MAC becomes
                    // null, replacing any stored values.
                    sensor.IpAddress = sensorInfo.SensorIdentification.ConnectionInfo?.IpAddress ?? IPAddress.None;
                    sensor.MacAddress = sensorInfo.SensorIdentification.ConnectionInfo?.MacAddress.ToFormattedString();
                    sensor.DeviceName = sensorInfo.SensorIdentification.DeviceName;
                    sensor.DeviceOs = sensorInfo.SensorIdentification.DeviceOs;
                    sensor.DeviceVersion = sensorInfo.SensorIdentification.DeviceVersion;
                    sensor.Path = sensorInfo.SensorIdentification.Path;
                    sensor.Version = sensorInfo.SensorIdentification.Version ?? "1.0.0.0";
                    // Status is recomputed on each contact: "Unsupported" when the restrictions
                    // include UnsupportedVersion, otherwise "Idle", overwriting whatever status
                    // was stored before.
                    sensor.Status = sensorInfo.SensorIdentification.SensorRestrictions.Contains(Model.Restriction.UnsupportedVersion) ? "Unsupported" : "Idle";
                    sensor.Domain = sensorInfo.SensorIdentification.Domain;
                    sensor.ComputerId = sensorInfo.SensorIdentification.ComputerId;
                    sensor.Restrictions = sensorInfo.SensorIdentification.SensorRestrictions.ToList();

                    // Saved before the sync check, so a save that throws lands in the catch and no
                    // event is published.
                    await _dbContext.SaveChangesAsync(cancellationToken);
                    _logger.LogDebug("Sensor exists: {SensorId} {SensorName}", sensor.Id, sensor.DeviceName);

                    if (sensorEvent.CheckForAndApplyUpdates(sensor))
                    {
                        await _mediator.Publish(new SyncEventToCloudCommand("Sensor", sensor.Id, sensorEvent.Action, sensorEvent), cancellationToken);
                    }
                }
                else
                {
                    // Authorization is checked before anything is written; a non-OK status returns
                    // early with nothing added to the database.
                    SensorAuthorization status = await ValidateSensorAuthorization(sensorInfo.SensorIdentification, cancellationToken);
                    if (status != SensorAuthorization.OK)
                    {
                        _logger.LogWarning("Registration error when adding a new sensor");
                        // The refusal is still a successful Result; callers must read
                        // SensorAuthorization to see it.
                        return Result.Ok(new GetOrCreateSensorResponse
                        {
                            SensorAuthorization = status
                        });
                    }
                    _logger.LogInformation("Sensor hasn't been discovered yet, adding: {SensorInfo}", sensorInfo.SensorIdentification);

                    // New sensors get fixed defaults: Status "Idle", a 60-second polling interval,
                    // MaxParallelism 100 and SensorType localagent, whatever the incoming
                    // restrictions contain.
                    Sensor newSensor = new()
                    {
                        Id = sensorInfo.SensorIdentification.Id,

                        Version = sensorInfo.SensorIdentification.Version ?? "1.0.0.0",
                        Name = sensorInfo.SensorIdentification.Name,
                        IpAddress = sensorInfo.SensorIdentification.ConnectionInfo?.IpAddress ?? IPAddress.None,
                        MacAddress = sensorInfo.SensorIdentification.ConnectionInfo?.MacAddress.ToFormattedString(),
                        DeviceName = sensorInfo.SensorIdentification.DeviceName,
                        DeviceOs = sensorInfo.SensorIdentification.DeviceOs,
                        DeviceVersion = sensorInfo.SensorIdentification.DeviceVersion,
                        Path = sensorInfo.SensorIdentification.Path,
                        LastContact = DateTimeOffset.UtcNow,
                        LastModification = DateTimeOffset.UtcNow,
                        Status = "Idle",
                        Domain = sensorInfo.SensorIdentification.Domain,
                        PollingIntervalInSeconds = 60,
                        MaxParallelism = 100,
                        SensorType = Model.SensorType.localagent,
                        ComputerId = sensorInfo.SensorIdentification.ComputerId,
                        Restrictions = sensorInfo.SensorIdentification.SensorRestrictions.ToList(),
                    };

                    _dbContext.Sensors.Add(newSensor);
                    // The insert is saved before any sync is published, so a failed save reaches
                    // the catch with nothing sent to the cloud.
                    await _dbContext.SaveChangesAsync(cancellationToken);
                    _logger.LogDebug("New sensor added: {SensorId} {SensorName}", newSensor.Id, newSensor.DeviceName);

                    await _mediator.Publish(new SyncEventToCloudCommand("Sensor", newSensor.Id, Model.Proto.Events.Action.Created, newSensor.ToSensorEvent(Model.Proto.Events.Action.Created)), cancellationToken);
                    // The installation-info sync runs only on creation, never on the update
                    // branch, and only after the created event was published.
                    await _mediator.Send(new SyncInstallationToCloudCommand(InstallationMessageType.InstallationInfo), cancellationToken);
                }

                return Result.Ok(new GetOrCreateSensorResponse
                {
                    SensorAuthorization = SensorAuthorization.OK
                });
            }
#pragma warning disable CA1031 // Don't catch general exception types
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, including one raised after a save
                // succeeded, so a sensor can end up stored without its sync having been published.
                _logger.LogWarning(ex, "Error occurred while retrieving or updating a Ot sensor, soft failure");
            }
#pragma warning restore CA1031 // Don't catch general exception types

            // Reached only from the catch; the success carries no response value, so IsSuccess
            // alone does not distinguish it from a normal result.
            return Result.Ok();
        }

        /// <summary>
        /// Grants OK without looking at the auth code when the sensor's ComputerId equals this
        /// device's UUID from GetOrCreateMiletraDeviceUuid; otherwise it defers to
        /// ValidateSensorAuthCodeCommand.
        /// </summary>
        private async Task<SensorAuthorization> ValidateSensorAuthorization(SensorIdentification sensorIdentification, CancellationToken cancellationToken)
        {
            Guid computerId = sensorIdentification.ComputerId;
            Guid deviceUuid = await _deviceUuidManager.GetOrCreateMiletraDeviceUuid(cancellationToken);
            if (computerId == deviceUuid)
            {
                return SensorAuthorization.OK;
            }

            Result<SensorAuthorization> result = await _mediator.Request<ValidateSensorAuthCodeCommand, SensorAuthorization>(new ValidateSensorAuthCodeCommand(sensorIdentification.SensorAuthCode), cancellationToken: cancellationToken);
            // Any failed result maps to UntrustedDevice; the failure's reasons are not passed on
            // to the caller.
            if (result.IsFailed)
            {
                _logger.LogDebug("Sensor authorization code isn't valid or underlying service was unavailable, keeping it 'UntrustedDevice' status");
                return SensorAuthorization.UntrustedDevice;
            }

            // A successful request can still carry a non-OK status, which Consume returns
            // unchanged to its caller.
            return result.Value;
        }
    }
}
