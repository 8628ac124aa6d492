/*
 * Runs two no-auth linking checks against the configuration service: cloud status and internet
 * access. Each check hands a caller-supplied executor a gRPC delegate, a REST delegate, a mapping
 * from reply to domain result, a connection error text and the cancellation token. The gRPC
 * delegate turns the reply's ResultInfo into success or failure. The REST delegate first asks the
 * mediator for the config API URL and then calls the REST client with the caller's token. The
 * executor decides which delegate runs and in what order.
 */
using grpc.config.v1.Linking;
using Miletra.Config.Api.Client;
using Miletra.Config.Api.Client.Model;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces;
using Miletra.Discovery.Hub.Application.Configuration.Model;
using Miletra.Discovery.Hub.Application.Contracts.ScanConfig;
using Miletra.Discovery.Hub.Application.Error;
using Miletra.Discovery.Hub.Application.Log;
using Miletra.FluentResults;
using MassTransit.Mediator;
using Microsoft.Extensions.Logging;

namespace Miletra.Discovery.Hub.Application.Configuration.ConfigClients;

/// <summary>
/// Holds no per-call state; the injected clients and mediator are shared by both methods.
/// </summary>
public class ConfigApiClientLinkingNoAuth : IConfigApiClientLinkingNoAuth
{
    private readonly IGrpcLinkingNoAuthService _grpcService;
    private readonly IConfigApiClient _restService;
    private readonly ILogger<ConfigApiClientLinkingNoAuth> _logger;
    private readonly IMediator _mediator;

    public ConfigApiClientLinkingNoAuth(
        IGrpcLinkingNoAuthService grpcService,
        IConfigApiClient restService,
        ILogger<ConfigApiClientLinkingNoAuth> logger,
        IMediator mediator)
    {
        _grpcService = grpcService;
        _restService = restService;
        _logger = logger;
        _mediator = mediator;
    }

    public async Task<Result<CheckCloudStatusResult>> CheckCloudStatus(
        CheckCloudStatusRequest request,
        string token,
        IConfigApiClientService<CheckCloudStatusRequest, CheckCloudStatusReply, CheckCloudStatusResult> configApiClientService,
        CancellationToken cancellationToken)
    {
        // The token parameter is used only by the REST delegate; the gRPC delegate receives
        // neither it nor the cancellation token.
        return await configApiClientService.ExecuteWithFallbackAsync(
            request,
            reply => reply.ToCheckCloudStatusDomain(),
            async req =>
            {
                _logger.LogDebug("Executing CheckCloudStatus with gRPC.");

                var reply = await _grpcService.CheckCloudStatus(req);
                // A reply that arrives but reports IsSuccess false becomes a failed Result
                // carrying its ErrorMessages rather than an exception.
                return reply.ResultInfo.IsSuccess
                    ? Result.Ok(reply)
                    : Result.Fail(reply.ResultInfo.ErrorMessages);
            },
            async (req, ct) =>
            {
                _logger.LogDebug("Executing CheckCloudStatus with REST.");

                // The URL is requested through the mediator on each REST attempt rather than
                // cached here, with the delegate's own cancellation token.
                var domainToken = await _mediator.Request<GetConfigApiUrlQuery, string>(new GetConfigApiUrlQuery(), default, ct);
                var apiUrl = domainToken.Value;
                var reply = await _restService.CheckCloudStatus(req, token, apiUrl, ct);

                // The REST client's return value is passed back unchanged, without the ResultInfo
                // check the gRPC path applies.
                return reply;
            },
            ConfigErrorType.Connection.Format(),
            cancellationToken);
    }

    public async Task<Result<CheckInternetAccessResult>> CheckInternetAccess(
        CheckInternetAccessRequest request,
        string token,
        IConfigApiClientService<CheckInternetAccessRequest, CheckInternetAccessReply, CheckInternetAccessResult> configApiClientService,
        CancellationToken cancellationToken)
    {
        return await configApiClientService.ExecuteWithFallbackAsync(
            request,
            reply => reply.ToCheckInternetAccessDomain(),
            async req =>
            {
                try
                {
                    _logger.LogDebug("Executing CheckInternetAccess with gRPC.");

                    var reply = await _grpcService.CheckInternetAccess(req);
                    return reply.ResultInfo.IsSuccess
                        ? Result.Ok(reply)
                        : Result.Fail(reply.ResultInfo.ErrorMessages);
                }
                catch (Exception ex)
                {
                    // Exceptions from the gRPC call are logged and rethrown unchanged, so the
                    // executor still sees the failure; CheckCloudStatus lets them propagate
                    // without this log.
                    _logger.LogError(ex, "An error occurred during the gRPC CheckInternetAccess request.");
                    throw;
                }
            },
            async (req, ct) =>
            {
                _logger.LogDebug("Executing CheckInternetAccess with REST.");

                // Same per-attempt URL lookup as in CheckCloudStatus, followed by the REST call
                // with the caller's token.
                var domainToken = await _mediator.Request<GetConfigApiUrlQuery, string>(new GetConfigApiUrlQuery(), default, ct);
                var apiUrl = domainToken.Value;
                var reply = await _restService.CheckInternetAccess(req, token, apiUrl, ct);

                return reply;
            },
            ConfigErrorType.Connection.Format(),
            cancellationToken);
    }
}
