/*
 * Defines a request with no fields whose response type is ClassicOnPremConfiguration, so every
 * instance is equal to every other.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.Linking;

public record TryGetLinkStatusFromClassicOnPremCommand : IRequest<ClassicOnPremConfiguration>;
