/*
 * Runs a caller-supplied delegate with a deadline, in sync and async, void and value-returning
 * forms. Each method links a new token source to the caller's token, arms its timer, and hands the
 * linked token to the delegate, so either source can cancel the work. An
 * OperationCanceledException raised while the caller's own token is still uncancelled is treated
 * as the timer firing and rethrown as a TimeoutException.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Miletra.Timeout;

public static class TimeoutHelper
{
    public static async ValueTask ExecuteAsyncWithTimeout(Func<CancellationToken, ValueTask>? action, int timeoutInMilliseconds, CancellationToken cancellationToken)
    {
        try
        {
            // Disposing this source when the method leaves the block stops its timer, so no
            // cancellation fires after the call has finished.
            using var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            var linkedCancellationToken = timeoutCts.Token;
            // A timeout of 0 cancels at once and Timeout.Infinite (-1) never cancels; any other
            // negative value throws ArgumentOutOfRangeException, which the catch below does not
            // handle.
            timeoutCts.CancelAfter(timeoutInMilliseconds);

            await action.Invoke(linkedCancellationToken).ConfigureAwait(false);
        }
        catch (OperationCanceledException e) when (!cancellationToken.IsCancellationRequested)
        {

            // A cancellation the caller requested skips this filter and surfaces unchanged as
            // OperationCanceledException; only timer-driven ones become TimeoutException, with the
            // original as inner exception.
            throw new TimeoutException("Operation timed out", e);
        }
    }

    public static async ValueTask<T> ExecuteAsyncWithTimeout<T>(Func<CancellationToken, ValueTask<T>>? action, int timeoutInMilliseconds, CancellationToken cancellationToken)
    {
        try
        {
            using var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            var linkedCancellationToken = timeoutCts.Token;
            timeoutCts.CancelAfter(timeoutInMilliseconds);
            return await action.Invoke(linkedCancellationToken).ConfigureAwait(false);
        }
        catch (OperationCanceledException e) when (!cancellationToken.IsCancellationRequested)
        {

            throw new TimeoutException("Operation timed out", e);
        }
    }

    public static void ExecuteSyncWithTimeout(Action<CancellationToken>? action, int timeoutInMilliseconds, CancellationToken cancellationToken)
    {
        try
        {
            using var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            var linkedCancellationToken = timeoutCts.Token;
            timeoutCts.CancelAfter(timeoutInMilliseconds);

            // The action runs on the calling thread and stops only if it checks the token; one
            // that ignores it runs to completion and no exception is raised.
            action.Invoke(linkedCancellationToken);
        }
        catch (OperationCanceledException e) when (!cancellationToken.IsCancellationRequested)
        {

            throw new TimeoutException("Operation timed out", e);
        }
    }
        
    public static T ExecuteSyncWithTimeout<T>(Func<CancellationToken, T>? action, int timeoutInMilliseconds, CancellationToken cancellationToken)
    {
        try
        {
            using var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            var linkedCancellationToken = timeoutCts.Token;
            timeoutCts.CancelAfter(timeoutInMilliseconds);

            return action.Invoke(linkedCancellationToken);
        }
        catch (OperationCanceledException e) when (!cancellationToken.IsCancellationRequested)
        {

            throw new TimeoutException("Operation timed out", e);
        }
    }

    public static async Task<T> ExecuteSyncWithTimeoutForceImmediateReturn<T>(Func<CancellationToken, T>? action, int timeoutInMilliseconds, CancellationToken cancellationToken)
    {
        CancellationToken linkedCancellationToken;
        try
        {
            using var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            linkedCancellationToken = timeoutCts.Token;
            timeoutCts.CancelAfter(timeoutInMilliseconds);

            // WaitAsync ends the await when the linked token cancels, so the caller gets its
            // exception at the deadline while the action may keep running on the thread pool. If
            // the token is already cancelled, Task.Run never starts the action.
            return await Task.Run(() => action.Invoke(linkedCancellationToken), linkedCancellationToken).WaitAsync(linkedCancellationToken);
        }
        catch (OperationCanceledException e) when (!cancellationToken.IsCancellationRequested)
        {

            throw new TimeoutException("Operation timed out", e);
        }
    }
}
