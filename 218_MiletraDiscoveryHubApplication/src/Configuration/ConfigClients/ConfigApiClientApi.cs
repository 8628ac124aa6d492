/*
 * Sends installation info to the configuration service over gRPC or REST. A gRPC sender and a REST
 * sender, both local functions, are handed to the caller-supplied service's
 * ExecuteWithFallbackAsync, which decides which one runs. The REST path looks up the API URL
 * through the mediator on every call and uses the bearer token. The gRPC path turns the reply's
 * own success flag into a Result.
 */
using grpc.config.v1.Api;
using Miletra.Config.Api.Client;
using Miletra.Config.Api.Client.Model;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces;
using Miletra.Discovery.Hub.Application.Configuration.Model;
using Miletra.Discovery.Hub.Application.Contracts.ScanConfig;
using Miletra.FluentResults;
using MassTransit.Mediator;
using Microsoft.Extensions.Logging;

namespace Miletra.Discovery.Hub.Application.Configuration.ConfigClients
{
    public class ConfigApiClientApi : IConfigApiClientApi
    {
        private readonly IGrpcApiService _grpcService;
        private readonly IConfigApiClient _restService;
        private readonly ILogger<ConfigApiClientApi> _logger;
        private readonly IMediator _mediator;

        public ConfigApiClientApi(
            IGrpcApiService grpcService,
            IConfigApiClient restService,
            ILogger<ConfigApiClientApi> logger,
            IMediator mediator
            )
        {
            _grpcService = grpcService;
            _restService = restService;
            _logger = logger;
            _mediator = mediator;
        }

        public async Task<Result<InstallationInfoResult>> SendInstallationInfo(SendInstallationInfoRequest request, string token, IConfigApiClientService<SendInstallationInfoRequest, SendInstallationInfoReply, InstallationInfoResult> configApiClientService, CancellationToken cancellationToken)
        {
            // The identity lambda r => r is passed as the conversion argument, and the method name
            // is passed for identification.
            return await configApiClientService.ExecuteWithFallbackAsync(
                request,
                r => r,
                SendViaGrpc,
                SendViaRest,
                nameof(SendInstallationInfo),
                cancellationToken);
            
            // Only this path uses the token and the cancellation token; the gRPC sender receives
            // neither.
            async Task<Result<SendInstallationInfoReply>> SendViaRest(SendInstallationInfoRequest request, CancellationToken cancellationToken)
            {
                _logger.LogDebug("Sending installation info via REST API");

                // The URL is requested through the mediator on each send rather than cached in a
                // field.
                Result<string> apiUrlResult = await _mediator.Request<GetConfigApiUrlQuery, string>(new GetConfigApiUrlQuery(), null, cancellationToken);
                string apiUrl = apiUrlResult.Value;

                var result = await _restService.SendInstallationInfo(request, token, apiUrl, cancellationToken);

                return result;
            }
            
            async Task<Result<SendInstallationInfoReply>> SendViaGrpc(SendInstallationInfoRequest request)
            {
                _logger.LogDebug("Sending installation info via gRPC Channel");

                var result = await _grpcService.SendInstallationInfo(request);

                // A reply with ResultInfo.IsSuccess false becomes a failed Result carrying its
                // ErrorMessages, so a delivered but rejected gRPC call is reported as a failure.
                return result.ResultInfo.IsSuccess ? Result.Ok(result) : Result.Fail<SendInstallationInfoReply>(result.ResultInfo.ErrorMessages);
            }
        }
    }
}
