/*
 * Declares a parameterless request typed to yield a ClassicOnPremConfiguration.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.Linking;

public record GetClassicOnPremConfigurationQuery : IRequest<ClassicOnPremConfiguration>;
