using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.OT;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.Protocols
{
    /// <summary>
    /// Adds a <see cref="ProtocolConfig"/>.
    /// </summary>
    /// <param name="ProtocolConfig">The <see cref="ProtocolConfig"/> to add.</param>
    public record AddProtocolConfigCommand(ProtocolConfig ProtocolConfig) : IRequest<Result>;
}
