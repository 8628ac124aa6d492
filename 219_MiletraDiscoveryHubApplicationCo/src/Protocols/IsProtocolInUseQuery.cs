/*
 * Query keyed by a single ProtocolConfig Guid and answered with a bool.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Protocols;

public record IsProtocolInUseQuery(Guid ProtocolConfigId) : IRequest<bool>;
