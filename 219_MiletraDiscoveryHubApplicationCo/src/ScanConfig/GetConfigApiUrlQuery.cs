/*
 * Parameterless request declaring a string response; having no members, all its instances compare
 * equal.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.ScanConfig
{
    public record GetConfigApiUrlQuery() : IRequest<string>
    {
    }
}
