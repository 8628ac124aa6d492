/*
 * Declares three asynchronous calls: one gets a verification response, one exchanges a device code
 * for an access token, and one gets an M2M token. All three have the same shape. The caller passes
 * the request, a token string, a client service typed on that call's request, reply and result
 * types, and a cancellation token. Each call returns a Result wrapping its own result type.
 */
using Miletra.Config.Api.Client.Model;
using Miletra.Discovery.Hub.Application.Configuration.Model;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces;

public interface IConfigApiClientAuth
{
    Task<Result<VerificationResponseResult>> GetVerificationResponse(GetVerificationResponseRequest request, string token, IConfigApiClientService<GetVerificationResponseRequest, GetVerificationResponseReply, VerificationResponseResult> configApiClientService, CancellationToken cancellationToken);
    Task<Result<AccessTokenUsingDeviceCodeResult>> GetAccessTokenUsingDeviceCode(GetAccessTokenUsingDeviceCodeRequest request, string token, IConfigApiClientService<GetAccessTokenUsingDeviceCodeRequest, GetAccessTokenUsingDeviceCodeReply, AccessTokenUsingDeviceCodeResult> configApiClientService, CancellationToken cancellationToken);
    Task<Result<M2MTokenResult>> GetM2MToken(GetM2MTokenRequest request, string token, IConfigApiClientService<GetM2MTokenRequest, GetM2MTokenReply, M2MTokenResult> configApiClientService, CancellationToken cancellationToken);
}
