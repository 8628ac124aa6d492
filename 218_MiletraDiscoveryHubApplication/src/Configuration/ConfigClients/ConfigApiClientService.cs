/*
 * Fetches a configuration reply through either a gRPC or a REST delegate, chosen by the
 * "use-config-rest-api" feature flag, then maps a successful reply to the caller's result type.
 * When the flag is on, a Polly pipeline built for that call runs the gRPC delegate and switches to
 * the REST delegate only if gRPC throws. When the flag is off, the REST delegate is called
 * directly. Failures carried inside a Result are passed on without running the mapper.
 */
using Miletra.Discovery.Common.FeatureManager;
using Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces;
using Miletra.FluentResults;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Fallback;

namespace Miletra.Discovery.Hub.Application.Configuration.ConfigClients;

public class ConfigApiClientService<TRequest, TReply, TResult> : IConfigApiClientService<TRequest, TReply, TResult>
{
    private readonly ILogger<ConfigApiClientService<TRequest, TReply, TResult>> _logger;
    private readonly ILsFeatureManager _featureManager;

    public ConfigApiClientService(
        ILsFeatureManager featureManager,
        ILogger<ConfigApiClientService<TRequest, TReply, TResult>> logger)
        => (_featureManager, _logger) = (featureManager, logger);

    public async Task<Result<TResult>> ExecuteWithFallbackAsync(
        TRequest request,
        Func<TReply, TResult> resultMapper,
        Func<TRequest, Task<Result<TReply>>> grpcCall,
        Func<TRequest, CancellationToken, Task<Result<TReply>>> restCall,
        string operationDescription,
        CancellationToken cancellationToken)
    {
        // The flag is queried here on each call, not stored in the service.
        var useRestApi = await _featureManager.IsEnabledAsync("use-config-rest-api");

        Result<TReply> replyResult;
        if (useRestApi)
        {
            _logger.LogDebug("Trying to {operationDescription} with rest api...", operationDescription);
            // A new pipeline is built for each call so the fallback closure captures this request
            // and token. The token reaches the pipeline and the REST delegate, while the gRPC
            // delegate receives only the request.
            replyResult = await BuildResiliencePipeline(request, restCall, operationDescription, cancellationToken).ExecuteAsync(
                async _ => await grpcCall(request),
                cancellationToken);
        }
        else
        {
            _logger.LogDebug("Trying to {operationDescription} with fallback strategy by default...", operationDescription);
            replyResult = await restCall(request, cancellationToken);
        }

        // A failed reply keeps its errors through ToResult and the mapper never runs. For example,
        // a failed Result<TReply> becomes a failed Result<TResult> with the same errors.
        return replyResult.IsFailed
            ? replyResult.ToResult()
            : Result.Ok(resultMapper(replyResult.Value));
    }

    /// <summary>
    /// Only thrown exceptions trigger the fallback, so a gRPC call that returns a failed Result
    /// comes back as is, without REST being tried. OnFallback does nothing.
    /// </summary>
    private ResiliencePipeline<Result<TReply>> BuildResiliencePipeline(
        TRequest request,
        Func<TRequest, CancellationToken, Task<Result<TReply>>> restCall,
        string operationDescription,
        CancellationToken cancellationToken) =>
        new ResiliencePipelineBuilder<Result<TReply>>()
            .AddFallback(new FallbackStrategyOptions<Result<TReply>>
            {
                ShouldHandle = new PredicateBuilder<Result<TReply>>()
                    .Handle<Exception>(),
                FallbackAction = async _ =>
                {
                    _logger.LogDebug("Trying to {operationDescription} with fallback strategy...", operationDescription);
                    // The REST reply, including a failed one, becomes the pipeline's outcome.
                    return Outcome.FromResult(await restCall(request, cancellationToken));
                },
                OnFallback = _ => ValueTask.CompletedTask,
            })
            .Build();
}
