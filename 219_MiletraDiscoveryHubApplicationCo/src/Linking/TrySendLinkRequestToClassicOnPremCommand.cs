/*
 * Request whose reply is a ClassicOnPremConfiguration; Domain is optional and defaults to null
 * when omitted.
 */
namespace Miletra.Discovery.Hub.Application.Contracts.Linking;

using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;

public record TrySendLinkRequestToClassicOnPremCommand(string? Domain = null) : IRequest<ClassicOnPremConfiguration>;
