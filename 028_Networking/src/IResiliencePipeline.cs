/*
 * Wraps a cancellable async operation and returns a delegate of the same shape rather than a
 * result.
 */
using System.Threading;
using System.Threading.Tasks;

internal interface IResiliencePipeline
{
    Func<CancellationToken, ValueTask<TResult>> ExecuteAsync<TResult>(
        Func<CancellationToken, ValueTask<TResult>> operation);
}
