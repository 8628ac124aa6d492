/*
 * Request wrapping StopInfo, declared as both untyped IRequest and IRequest<Result>, with no
 * polling reply.
 */
using Miletra.FluentResults;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Communication.CommunicationMessages;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors;

public record SendStopCommand(StopInfo StopInfo) : IRequest, IRequest<Result>;
