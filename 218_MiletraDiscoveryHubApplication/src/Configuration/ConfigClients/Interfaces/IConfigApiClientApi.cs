/*
 * Declares one asynchronous call that sends installation info, taking the request, a token string
 * and a service typed on its request, reply and result types.
 */
using Miletra.Config.Api.Client.Model;
using Miletra.Discovery.Hub.Application.Configuration.Model;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces;

public interface IConfigApiClientApi
{
    Task<Result<InstallationInfoResult>> SendInstallationInfo(SendInstallationInfoRequest request, string token, IConfigApiClientService<SendInstallationInfoRequest, SendInstallationInfoReply, InstallationInfoResult> configApiClientService, CancellationToken cancellationToken);
}
