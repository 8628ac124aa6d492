/*
 * Bounds each call's run time: the callback gets a token that cancels after the configured
 * duration or when the caller cancels, and a cancellation the caller did not request becomes a
 * timeout exception.
 */
using Miletra.Networking.Exceptions;

internal sealed class TimeoutPolicy(TimeSpan cacheDuration) : IResiliencePipeline
{
    private readonly TimeSpan _cacheDuration = cacheDuration;

    public Func<CancellationToken, ValueTask<TResult>> ExecuteAsync<TResult>(Func<CancellationToken, ValueTask<TResult>> callback) => async cancellationToken =>
    {
        using var cancellationCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);

        // With a duration of five seconds, the token cancels five seconds after this call starts
        // unless the caller cancels first.
        cancellationCts.CancelAfter(_cacheDuration);

        try
        {
            return await callback(cancellationCts.Token);
        }
        catch (OperationCanceledException ex) when (!cancellationToken.IsCancellationRequested)
        {
            //Exception being cancelled, but not from the request cancellation token
            throw new ResilienceTimeoutException(_cacheDuration, ex);
        }
    };
}
