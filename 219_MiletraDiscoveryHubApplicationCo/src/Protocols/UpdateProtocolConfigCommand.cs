/*
 * Command that carries a whole ProtocolConfig and declares no result type.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Model.OT;

namespace Miletra.Discovery.Hub.Application.Contracts.Protocols;

/// <summary>
/// The attribute gives the name update-protocol, with isRedirectToLegacy off and useGeneratedSdk
/// on.
/// </summary>
[GenerateApiEndpoint("update-protocol", isRedirectToLegacy: false, useGeneratedSdk: true)]
public record UpdateProtocolConfigCommand(ProtocolConfig ProtocolConfig) : IRequest;
