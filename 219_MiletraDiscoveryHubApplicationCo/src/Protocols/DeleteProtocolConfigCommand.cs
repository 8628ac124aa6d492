using System;
using Miletra.Discovery.Common.Messaging;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.Protocols
{
    /// <summary>
    /// Deletes a <see cref="ProtocolConfig"/>.
    /// </summary>
    /// <param name="ProtocolConfigId">The <see cref="ProtocolConfig"/> identifier.</param>
    public record DeleteProtocolConfigCommand(Guid ProtocolConfigId) : IRequest<Result>;
}
