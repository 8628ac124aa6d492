/*
 * Runs a phone-home call through a caller-supplied config API client service and maps the reply's
 * build number and build date into a PhoneHomeResult. Two private handlers are handed to
 * ExecuteWithFallbackAsync. One calls the gRPC event service and turns the reply's ResultInfo into
 * success or failure. The other looks up the config API URL through the mediator and calls the
 * REST client. Which handler runs, and in what order, is decided by ExecuteWithFallbackAsync.
 */
using Miletra.FluentResults;
using grpc.config.v1.Event;
using Miletra.Config.Api.Client;
using Miletra.Config.Api.Client.Model;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces;
using Miletra.Discovery.Hub.Application.Configuration.Model;
using Miletra.Discovery.Hub.Application.Contracts.ScanConfig;
using MassTransit.Mediator;
using Microsoft.Extensions.Logging;
using System.Threading;
using System.Threading.Tasks;

namespace Miletra.Discovery.Hub.Application.Configuration.ConfigClients;

public class ConfigApiClientEvent : IConfigApiClientEvent
{
    private readonly IGrpcEventService _grpcService;
    private readonly IConfigApiClient _restService;
    private readonly ILogger<ConfigApiClientEvent> _logger;
    private readonly IMediator _mediator;

    public ConfigApiClientEvent(IGrpcEventService grpcService, IConfigApiClient restService, ILogger<ConfigApiClientEvent> logger, IMediator mediator)
    {
        _grpcService = grpcService;
        _restService = restService;
        _logger = logger;
        _mediator = mediator;
    }

    public Task<Result<PhoneHomeResult>> PhoneHome(PhoneHomeRequest request, IConfigApiClientService<PhoneHomeRequest, PhoneHomeReply, PhoneHomeResult> configApiClientService, CancellationToken cancellationToken)
    {
        // The method group PhoneHomeFallback is passed twice, and C# picks the overload that fits
        // each delegate parameter: the one without a token for the gRPC handler and the one with a
        // token for the REST handler.
        return configApiClientService.ExecuteWithFallbackAsync(request, reply => new PhoneHomeResult(reply.BuildNumber, reply.NumBuildDate), PhoneHomeFallback, PhoneHomeFallback, nameof(PhoneHome), cancellationToken);
    }

    private async Task<Result<PhoneHomeReply>> PhoneHomeFallback(PhoneHomeRequest contactConfigRequest)
    {
        _logger.LogDebug("Executing Phone-Home via GRPC.");

        var configurationResponse = await _grpcService.PhoneHome(contactConfigRequest);

        // A reply whose ResultInfo reports failure becomes a failed Result carrying its error
        // messages, so the caller sees success or failure the same way on both paths.
        return configurationResponse.ResultInfo.IsSuccess
            ? Result.Ok(configurationResponse)
            : Result.Fail<PhoneHomeReply>(configurationResponse.ResultInfo.ErrorMessages);
    }

    private async Task<Result<PhoneHomeReply>> PhoneHomeFallback(PhoneHomeRequest contactConfigRequest, CancellationToken cancellationToken)
    {
        _logger.LogDebug("Executing Phone-Home via REST.");

        // The URL is fetched through the mediator on every call rather than cached, so a changed
        // config API URL takes effect on the next phone-home.
        var apiResult = await _mediator.Request<GetConfigApiUrlQuery, string>(new GetConfigApiUrlQuery(), default, cancellationToken);
        var apiUrl = apiResult.Value;
        var reply = await _restService.PhoneHome(contactConfigRequest, apiUrl, cancellationToken);

        // The REST client's Result is returned unchanged, so its own success or failure state
        // reaches the caller as is.
        return reply;
    }
}
