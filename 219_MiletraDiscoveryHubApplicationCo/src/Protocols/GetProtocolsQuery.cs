/*
 * Query that takes an IsConfigurable flag and is answered with a sequence of Protocol.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.OT;

namespace Miletra.Discovery.Hub.Application.Contracts.Protocols;

public record GetProtocolsQuery(bool IsConfigurable) : IRequest<IEnumerable<Protocol>>;
