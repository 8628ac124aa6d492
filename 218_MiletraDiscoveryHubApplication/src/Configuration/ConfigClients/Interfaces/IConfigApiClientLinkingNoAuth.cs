/*
 * Declares two asynchronous checks, one for cloud status and one for internet access. Both take
 * the request, a token string, a service typed on that call's request, reply and result, and a
 * cancellation token, and return a Result.
 */
using Miletra.Config.Api.Client.Model;
using Miletra.Discovery.Hub.Application.Configuration.Model;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces;

public interface IConfigApiClientLinkingNoAuth
{
    Task<Result<CheckCloudStatusResult>> CheckCloudStatus(CheckCloudStatusRequest request, string token, IConfigApiClientService<CheckCloudStatusRequest, CheckCloudStatusReply, CheckCloudStatusResult> configApiClientService, CancellationToken cancellationToken);
    Task<Result<CheckInternetAccessResult>> CheckInternetAccess(CheckInternetAccessRequest request, string token, IConfigApiClientService<CheckInternetAccessRequest, CheckInternetAccessReply, CheckInternetAccessResult> configApiClientService, CancellationToken cancellationToken);
}
