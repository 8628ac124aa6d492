/*
 * Declares a request that carries no data and whose handler answers with one int.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Protocols;

public record GetProtocolConfigsCountQuery : IRequest<int>;
