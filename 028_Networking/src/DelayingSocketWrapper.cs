using System;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Networking.Resilience;

/// <summary>
/// Decorates any async callback with a fixed pause; placement is a flag set, so Before | After
/// pauses twice per call.
/// </summary>
internal sealed class DelayingSocketWrapper : IResiliencePipeline
{
    private TimeSpan delay;
    private DelayPlacement placement;

    public DelayingSocketWrapper(TimeSpan delay, DelayPlacement placement)
    {
        this.delay = delay;
        this.placement = placement;
    }

    /// <summary>
    /// Wraps a callback so that the configured delay is awaited before and/or after it runs.
    /// </summary>
    /// <typeparam name="TResult">The type of the result.</typeparam>
    /// <param name="callback">A delegate representing the executed callback.</param>
    /// <returns>A delegate that runs the callback with the configured delays.</returns>
    public Func<CancellationToken, ValueTask<TResult>> ExecuteAsync<TResult>(Func<CancellationToken, ValueTask<TResult>> callback)
    {
        // Nothing runs until the returned delegate is invoked, so each invocation applies the
        // delays afresh.
        return async cancellation =>
        {
            if ((placement & DelayPlacement.Before) == DelayPlacement.Before)
            {
                await Task.Delay(delay, cancellation);
            }

            TResult result = await callback(cancellation);

            // If the callback throws, the after-delay never runs and the exception propagates
            // unchanged.
            if ((placement & DelayPlacement.After) == DelayPlacement.After)
            {
                await Task.Delay(delay, cancellation);
            }

            return result;
        };
    }
}
