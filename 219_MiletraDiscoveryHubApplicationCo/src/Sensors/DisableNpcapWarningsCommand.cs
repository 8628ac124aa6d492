/*
 * Request carrying one computer Guid, declared as both IRequest and IRequest<Result>.
 */
using Miletra.FluentResults;
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors;

public record DisableNpcapWarningsCommand(Guid ComputerId) : IRequest, IRequest<Result>;
