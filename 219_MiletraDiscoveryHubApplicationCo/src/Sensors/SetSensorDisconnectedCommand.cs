/*
 * Request carrying only a sensor Guid, declared as IRequest and IRequest<Result>.
 */
using Miletra.FluentResults;
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors;

public record SetSensorDisconnectedCommand(Guid SensorId) : IRequest, IRequest<Result>;
