/*
 * Query that takes an IsConfigurable flag and is answered with a sequence of ProtocolConfig.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Model.OT;

namespace Miletra.Discovery.Hub.Application.Contracts.Protocols;

/// <summary>
/// The attribute gives the name get-all-ot-protocols, with isRedirectToLegacy off and
/// useGeneratedSdk on.
/// </summary>
[GenerateApiEndpoint("get-all-ot-protocols", isRedirectToLegacy: false, useGeneratedSdk: true)]
public record GetOTProtocolConfigsQuery(bool IsConfigurable) : IRequest<IEnumerable<ProtocolConfig>>;
