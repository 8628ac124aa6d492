/*
 * Fetches endpoint configuration and feature flags through one of two backends, a gRPC service or
 * a REST client. Each public method hands the caller-supplied IConfigApiClientService the request,
 * a mapper from reply to result, one delegate per backend and a string key, and that service
 * chooses which delegate to run. The gRPC delegates turn the reply's ResultInfo into a Result. The
 * REST delegates first ask the mediator for the config API URL.
 */
using Grpc.Core;
using Miletra.Config.Api.Client;
using Miletra.Config.Api.Client.Model;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces;
using Miletra.Discovery.Hub.Application.Configuration.Model;
using Miletra.Discovery.Hub.Application.Contracts.ScanConfig;
using Miletra.FluentResults;
using MassTransit.Mediator;
using Microsoft.Extensions.Logging;

namespace Miletra.Discovery.Hub.Application.Configuration.ConfigClients;

public class ConfigApiClientConfigNoAuth : IConfigApiClientConfigNoAuth
{
    /// <summary>
    /// Backend for the gRPC path; its reply reports success in ResultInfo rather than as a Result.
    /// </summary>
    private readonly grpc.config.v1.Config.IGrpcConfigNoAuthService _grpcService;
    /// <summary>
    /// Backend for the REST path; it takes the token and a base URL and already returns a Result.
    /// </summary>
    private readonly IConfigApiClient _restService;
    private readonly ILogger<ConfigApiClientConfigNoAuth> _logger;
    /// <summary>
    /// Used only to send GetConfigApiUrlQuery, which yields the URL that the REST calls need.
    /// </summary>
    private readonly IMediator _mediator;

    public ConfigApiClientConfigNoAuth(grpc.config.v1.Config.IGrpcConfigNoAuthService grpcService,
        IConfigApiClient restService,
        ILogger<ConfigApiClientConfigNoAuth> logger, IMediator mediator)
    {
        _grpcService = grpcService;
        _restService = restService;
        _logger = logger;
        _mediator = mediator;
    }

    public async Task<Result<GetEndpointConfigResult>> GetEndpointConfig(
        GetEndpointConfigRequest request, string token,
        IConfigApiClientService<GetEndpointConfigRequest, GetEndpointConfigReply, GetEndpointConfigResult>
            configApiClientService,
        CancellationToken cancellationToken)
    {
        // The gRPC delegate takes only the request, so it closes over this method's
        // cancellationToken. The REST delegate receives a token from ExecuteWithFallbackAsync. The
        // mapper copies IsSuccess and ApiResponse from the reply into the result.
        return await configApiClientService.ExecuteWithFallbackAsync(
            request,
            getEndpointConfigReply => new GetEndpointConfigResult
            {
                IsSuccess = getEndpointConfigReply.ResultInfo.IsSuccess,
                ApiResponse = getEndpointConfigReply.ApiResponse
            },
            async req => await GetEndpointConfigNoHubInfo(token, req, cancellationToken),
            async (req, ct) => await GetEndpointConfigWithHubInfo(req, token, ct),
            "ConfigApiClientConfigNoAuth_GetEndpointConfig",
            cancellationToken);
    }

    private async Task<Result<GetEndpointConfigReply>> GetEndpointConfigNoHubInfo(string token,
        GetEndpointConfigRequest request,
        CancellationToken cancellationToken)
    {
        _logger.LogDebug("GetEndpointConfig falling back to GRPC implementation.");
        // The request goes to the gRPC service unchanged, and neither the token nor the
        // cancellation token is passed to it.
        var reply = await _grpcService.GetEndpointConfig(request);

        // A reply marked unsuccessful becomes a failed Result carrying its ErrorMessages.
        // Otherwise the whole reply is wrapped in Ok, so the mapper can still read its ResultInfo.
        return reply.ResultInfo.IsSuccess
            ? Result.Ok(reply)
            : Result.Fail<GetEndpointConfigReply>(reply.ResultInfo.ErrorMessages);
    }

    private async Task<Result<GetEndpointConfigReply>> GetEndpointConfigWithHubInfo(
        GetEndpointConfigRequest request, string token, CancellationToken cancellationToken)
    {
        _logger.LogDebug($"ConfigApiClient.GetEndpointConfig");
        // The URL is requested on every call, with nothing cached here, so each REST call uses
        // whatever the query handler returns at that moment.
        var apiUrlResult =
            await _mediator.Request<GetConfigApiUrlQuery, string>(new GetConfigApiUrlQuery(),
                cancellationToken: cancellationToken);

        // The REST result is returned as is, whether it succeeded or failed.
        var getEndpointConfigReply =
            await _restService.GetEndpointConfig(request, token, apiUrlResult.Value, cancellationToken);
        return getEndpointConfigReply;
    }

    public async Task<Result<GetFeatureFlagsResult>> GetFeatureFlags(
        GetFeatureFlagsRequest request, string token,
        IConfigApiClientService<GetFeatureFlagsRequest, GetFeatureFlagsReply, GetFeatureFlagsResult>
            configApiClientService, CancellationToken cancellationToken)
    {
        // Same arrangement as GetEndpointConfig, with a separate string key for this operation.
        return await configApiClientService.ExecuteWithFallbackAsync(
            request,
            reply => new GetFeatureFlagsResult
            {
                IsSuccess = reply.ResultInfo.IsSuccess,
                ApiResponse = reply.ApiResponse
            },
            async req => await GetFeatureFlagsNoHubInfo(token, req, cancellationToken),
            async (req, ct) => await GetFeatureFlagsWithHubInfo(req, token, ct),
            "ConfigApiClientConfigNoAuth_GetFeatureFlags",
            cancellationToken);
    }

    private async Task<Result<GetFeatureFlagsReply>> GetFeatureFlagsNoHubInfo(string token,
        GetFeatureFlagsRequest request, CancellationToken cancellationToken)
    {
        _logger.LogDebug("GetFeatureFlags falling back to GRPC implementation.");
        var reply = await _grpcService.GetFeatureFlags(request);

        // Same conversion as the endpoint gRPC path: a failure carries ErrorMessages, and a
        // success wraps the full reply.
        return reply.ResultInfo.IsSuccess
            ? Result.Ok(reply)
            : Result.Fail<GetFeatureFlagsReply>(reply.ResultInfo.ErrorMessages);
    }

    private async Task<Result<GetFeatureFlagsReply>> GetFeatureFlagsWithHubInfo(
        GetFeatureFlagsRequest request, string token, CancellationToken cancellationToken)
    {
        _logger.LogDebug($"ConfigApiClient.GetFeatureFlags");
        // As with endpoint config, the URL is resolved through the mediator on each call before
        // the REST request is sent.
        var apiUrlResult =
            await _mediator.Request<GetConfigApiUrlQuery, string>(new GetConfigApiUrlQuery(),
                cancellationToken: cancellationToken);

        var getFeatureFlagsReply =
            await _restService.GetFeatureFlags(request, token, apiUrlResult.Value, cancellationToken);
        return getFeatureFlagsReply;
    }
}
