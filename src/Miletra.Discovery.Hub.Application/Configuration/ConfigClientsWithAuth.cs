// Missing product code: the three config clients whose interfaces 218 holds (IConfigApiClientAuth,
// IConfigApiClientConfigWithAuth, IConfigApiClientLinkingWithAuth), written in the same form as its other clients:
// the call goes to the gRPC service or, as ConfigApiClientService decides, the REST API whose address the mediator gives.
using grpc.config.v1.Auth;
using grpc.config.v1.Config;
using grpc.config.v1.Linking;
using MassTransit.Mediator;
using Microsoft.Extensions.Logging;
using Miletra.Config.Api.Client;
using Miletra.Config.Api.Client.Model;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces;
using Miletra.Discovery.Hub.Application.Configuration.Model;
using Miletra.Discovery.Hub.Application.Contracts.ScanConfig;

namespace Miletra.Discovery.Hub.Application.Configuration.ConfigClients;

/// <summary>Shared form of a call: gRPC reply with a failed ResultInfo becomes a failed Result; REST posts to the looked-up address.</summary>
public abstract class ConfigApiClientBase(IConfigApiClient restService, ILogger logger, IMediator mediator)
{
    protected Task<Result<TResult>> Execute<TRequest, TReply, TResult>(TRequest request, string token,
        IConfigApiClientService<TRequest, TReply, TResult> service, Func<TReply, TResult> mapper,
        Func<TRequest, Task<TReply>> grpcCall, Func<TReply, ReplyResult> resultInfo, string restPath, string operation,
        CancellationToken cancellationToken)
        => service.ExecuteWithFallbackAsync(request, mapper,
            async r =>
            {
                logger.LogDebug("Executing {Operation} with gRPC.", operation);
                var reply = await grpcCall(r);
                var info = resultInfo(reply);
                return info.IsSuccess ? Result.Ok(reply) : Result.Fail<TReply>(info.ErrorMessages);
            },
            async (r, ct) =>
            {
                logger.LogDebug("Executing {Operation} with REST.", operation);
                var apiUrl = await mediator.Request<GetConfigApiUrlQuery, string>(new GetConfigApiUrlQuery(), default, ct);
                return await restService.Post<TRequest, TReply>(restPath, r, token, apiUrl.ValueOrDefault, ct);
            },
            operation, cancellationToken);
}

public class ConfigApiClientAuth(IGrpcAuthService grpcService, IConfigApiClient restService, ILogger<ConfigApiClientAuth> logger, IMediator mediator)
    : ConfigApiClientBase(restService, logger, mediator), IConfigApiClientAuth
{
    public Task<Result<VerificationResponseResult>> GetVerificationResponse(GetVerificationResponseRequest request, string token, IConfigApiClientService<GetVerificationResponseRequest, GetVerificationResponseReply, VerificationResponseResult> configApiClientService, CancellationToken cancellationToken)
        => Execute(request, token, configApiClientService, r => new VerificationResponseResult(r.DeviceCode, r.UserCode, r.VerificationUri, r.ExpiresIn, r.Interval),
            grpcService.GetVerificationResponse, r => r.ResultInfo, "api/auth/verification", nameof(GetVerificationResponse), cancellationToken);

    public Task<Result<AccessTokenUsingDeviceCodeResult>> GetAccessTokenUsingDeviceCode(GetAccessTokenUsingDeviceCodeRequest request, string token, IConfigApiClientService<GetAccessTokenUsingDeviceCodeRequest, GetAccessTokenUsingDeviceCodeReply, AccessTokenUsingDeviceCodeResult> configApiClientService, CancellationToken cancellationToken)
        => Execute(request, token, configApiClientService, r => new AccessTokenUsingDeviceCodeResult(r.AccessToken, r.ExpiresIn),
            grpcService.GetAccessTokenUsingDeviceCode, r => r.ResultInfo, "api/auth/device-token", nameof(GetAccessTokenUsingDeviceCode), cancellationToken);

    public Task<Result<M2MTokenResult>> GetM2MToken(GetM2MTokenRequest request, string token, IConfigApiClientService<GetM2MTokenRequest, GetM2MTokenReply, M2MTokenResult> configApiClientService, CancellationToken cancellationToken)
        => Execute(request, token, configApiClientService, r => new M2MTokenResult(r.Token, r.ExpiresIn),
            grpcService.GetM2MToken, r => r.ResultInfo, "api/auth/m2m-token", nameof(GetM2MToken), cancellationToken);
}

public class ConfigApiClientConfigWithAuth(IGrpcConfigWithAuthService grpcService, IConfigApiClient restService, ILogger<ConfigApiClientConfigWithAuth> logger, IMediator mediator)
    : ConfigApiClientBase(restService, logger, mediator), IConfigApiClientConfigWithAuth
{
    public Task<Result<GetScanningConfigResult>> GetScanningConfig(GetScanningConfigRequest request, string token, IConfigApiClientService<GetScanningConfigRequest, GetScanningConfigReply, GetScanningConfigResult> configApiClientService, CancellationToken cancellationToken)
        => Execute(request, token, configApiClientService, r => new GetScanningConfigResult(r.ScanningConfig),
            grpcService.GetScanningConfig, r => r.ResultInfo, "api/config/scanning", nameof(GetScanningConfig), cancellationToken);

    public Task<Result<SetHubCertificateResult>> SetHubCertificate(SetHubCertificateRequest request, string token, IConfigApiClientService<SetHubCertificateRequest, SetHubCertificateReply, SetHubCertificateResult> configApiClientService, CancellationToken cancellationToken)
        => Execute(request, token, configApiClientService, r => new SetHubCertificateResult(r.ResultInfo.IsSuccess),
            grpcService.SetHubCertificate, r => r.ResultInfo, "api/config/hub-certificate", nameof(SetHubCertificate), cancellationToken);
}

public class ConfigApiClientLinkingWithAuth(IGrpcLinkingWithAuthService grpcService, IConfigApiClient restService, ILogger<ConfigApiClientLinkingWithAuth> logger, IMediator mediator)
    : ConfigApiClientBase(restService, logger, mediator), IConfigApiClientLinkingWithAuth
{
    public Task<Result<CreateInstallationResult>> CreateInstallation(CreateInstallationRequest request, string token, IConfigApiClientService<CreateInstallationRequest, CreateInstallationReply, CreateInstallationResult> configApiClientService, CancellationToken cancellationToken)
        => Execute(request, token, configApiClientService, r => new CreateInstallationResult(r.InstallationId, r.InstallKey),
            grpcService.CreateInstallation, r => r.ResultInfo, "api/linking/installation", nameof(CreateInstallation), cancellationToken);

    public Task<Result<CreateInstallationResult>> CreateInstallationAndLink(CreateInstallationRequest request, string token, IConfigApiClientService<CreateInstallationRequest, CreateInstallationReply, CreateInstallationResult> configApiClientService, CancellationToken cancellationToken)
        => Execute(request, token, configApiClientService, r => new CreateInstallationResult(r.InstallationId, r.InstallKey),
            grpcService.CreateInstallationAndLink, r => r.ResultInfo, "api/linking/installation-and-link", nameof(CreateInstallationAndLink), cancellationToken);

    public Task<Result<UnlinkInstallationResult>> UnlinkInstallation(UnlinkInstallationRequest request, string token, IConfigApiClientService<UnlinkInstallationRequest, UnlinkInstallationReply, UnlinkInstallationResult> configApiClientService, CancellationToken cancellationToken)
        => Execute(request, token, configApiClientService, r => new UnlinkInstallationResult(r.ResultInfo.IsSuccess),
            grpcService.UnlinkInstallation, r => r.ResultInfo, "api/linking/unlink", nameof(UnlinkInstallation), cancellationToken);
}
