/*
 * Declares a parameterless request whose response type is CloudConfiguration.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.Linking
{
    public record GetCloudConfigurationQuery : IRequest<CloudConfiguration>;
}
