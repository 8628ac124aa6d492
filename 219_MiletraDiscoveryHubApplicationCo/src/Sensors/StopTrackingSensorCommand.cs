/*
 * Counterpart of the start-tracking request, taking the same tracker and sensor Guid but no
 * SensorType.
 */
using Miletra.FluentResults;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.ScanQueue;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors;
public record StopTrackingSensorCommand(IScanQueueTracker Tracker, Guid SensorId) : IRequest, IRequest<Result>;
