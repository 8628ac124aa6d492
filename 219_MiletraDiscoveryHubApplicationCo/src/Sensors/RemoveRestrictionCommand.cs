/*
 * Request pairing a sensor Guid with a Restriction, declared as both IRequest and
 * IRequest<Result>.
 */
using Miletra.FluentResults;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors;
public record RemoveRestrictionCommand(Guid SensorId, Restriction Restriction) : IRequest, IRequest<Result>;
