/*
 * Parameterless request whose declared reply is a GetScanningConfigReply from the config API
 * client model.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Config.Api.Client.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.ScanConfig
{
    public record GetScanConfigurationFromCloudQuery() : IRequest<GetScanningConfigReply>
    {
    }
}
