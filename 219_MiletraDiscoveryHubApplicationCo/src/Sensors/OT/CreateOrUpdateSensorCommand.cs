/*
 * Request that wraps one SensorInfo and is answered with a GetOrCreateSensorResponse.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors.OT;

public record CreateOrUpdateSensorCommand(SensorInfo SensorInfo) : IRequest<GetOrCreateSensorResponse>;
