/*
 * Declares immutable record messages, each keyed by a sensor id. Most carry their payload as
 * EncryptedPacket data, and only the last two implement IRequest.
 */
using System;
using System.Collections.Generic;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Common.Security;
using Miletra.Discovery.Model;
using Miletra.Discovery.Model.Scan.ScanOptions;
using Miletra.Discovery.Model.SensorIdentificationInfo;
using Miletra.Discovery.ScanQueue.Models.ProgressModels;
using Miletra.FluentResults;
using Miletra.IT.Model.Scan;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors;

public record SensorScanQueueCommand(Guid SensorId, ProgressReport<ScanOptions> ProgressReport);

public record SendFingerprintBatchCommand(
    Guid SensorId,
    EncryptedPacket EncryptedPacket);

public record SendDeepScanBatchCommand(
    Guid SensorId,
    EncryptedPacket EncryptedPacket);

/// <summary>
/// Unlike the single-packet batch commands, this holds a list of packets plus a CommandId and the
/// ScanOptions they relate to.
/// </summary>
public record SendApiScanResultCommand(
    Guid SensorId,
    Guid CommandId,
    IList<EncryptedPacket> EncryptedPackets,
    ScanOptions ScanOptions);

public record SendInputDeviceBatchCommand(
    Guid SensorId,
    EncryptedPacket EncryptedPacket);

/// <summary>
/// Holds a DeviceScan result directly rather than an encrypted packet.
/// </summary>
public record DeepScanCommand(
    Guid SensorId,
    DeviceScan ScanResult);

/// <summary>
/// Typed to return a GetOrCreateSensorResponse.
/// </summary>
public record GetOrCreateSensorCommand(
    SensorIdentification SensorIdentification)
    : IRequest<GetOrCreateSensorResponse>;

/// <summary>
/// Applies one configuration model to several sensors at once, and declares no response type.
/// </summary>
public record UpdateSensorConfigurationCommand(
    List<Guid> SensorIds,
    UpdateSensorConfigurationModel SensorConfiguration)
    : IRequest;
