/*
 * Request bundling an IScanQueueTracker, a sensor Guid and its SensorType, declared as both
 * IRequest and IRequest<Result>.
 */
using Miletra.FluentResults;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;
using Miletra.Discovery.Model.ScanQueue;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors;
public record StartTrackingSensorCommand(IScanQueueTracker Tracker, Guid SensorId, SensorType SensorType) : IRequest, IRequest<Result>;
