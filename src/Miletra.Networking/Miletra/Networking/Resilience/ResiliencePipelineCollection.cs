namespace Miletra.Networking.Resilience;

/// <summary>
/// The resilience policies of a client builder, one chain per <see cref="ResilienceTarget"/>.
/// </summary>
public sealed class ResiliencePipelineCollection
{
    private readonly PolicyChain _connect = new();
    private readonly PolicyChain _request = new();
    private readonly PolicyChain _send = new();
    private readonly PolicyChain _read = new();

    /// <summary>Cancels the operation after <paramref name="timeout"/> and throws ResilienceTimeoutException.</summary>
    public ResiliencePipelineCollection AddTimeout(ResilienceTarget target, TimeSpan timeout)
        => Add(target, new TimeoutPolicy(timeout));

    /// <summary>Pauses before and/or after the operation.</summary>
    public ResiliencePipelineCollection AddDelay(ResilienceTarget target, TimeSpan delay, DelayPlacement placement)
        => Add(target, new DelayingSocketWrapper(delay, placement));

    /// <summary>Runs the operation again, up to <paramref name="retryCount"/> more times, when it throws.</summary>
    public ResiliencePipelineCollection AddRetry(ResilienceTarget target, int retryCount)
    {
        ArgumentOutOfRangeException.ThrowIfNegative(retryCount);
        return Add(target, new RetryPolicy(retryCount));
    }

    internal PolicyChain ConnectPipeline() => _connect;
    internal PolicyChain RequestPipeline() => _request;
    internal PolicyChain SendPipeline() => _send;
    internal PolicyChain ReadPipeline() => _read;

    public bool HasActivePipelines()
        => _connect.HasPolicies() || _request.HasPolicies() || _send.HasPolicies() || _read.HasPolicies();

    private ResiliencePipelineCollection Add(ResilienceTarget target, IResiliencePipeline policy)
    {
        (target switch
        {
            ResilienceTarget.Connect => _connect,
            ResilienceTarget.Request => _request,
            ResilienceTarget.Send => _send,
            ResilienceTarget.Read => _read,
            _ => throw new ArgumentOutOfRangeException(nameof(target))
        }).Add(policy);
        return this;
    }

    /// <summary>
    /// Repeats a failed attempt; a cancellation asked for by the caller is not retried.
    /// </summary>
    private sealed class RetryPolicy(int retryCount) : IResiliencePipeline
    {
        public Func<CancellationToken, ValueTask<TResult>> ExecuteAsync<TResult>(Func<CancellationToken, ValueTask<TResult>> operation)
            => async cancellationToken =>
            {
                for (int attempt = 0; ; attempt++)
                {
                    try
                    {
                        return await operation(cancellationToken);
                    }
                    catch (Exception) when (attempt < retryCount && !cancellationToken.IsCancellationRequested)
                    {
                    }
                }
            };
    }
}
