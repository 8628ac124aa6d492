/*
 * Declares a parameterless request typed to return a LinkingInfo result.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.Linking;

namespace Miletra.Discovery.Hub.Application.Contracts.Linking;
public record GetLinkingInfoQuery : IRequest<LinkingInfo>;
