/*
 * Empty request message that carries no data and declares no typed result.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.Proxy
{
    public record UpdateProxyCacheQuery() : IRequest
    {
    }
}
