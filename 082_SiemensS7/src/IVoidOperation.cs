using Miletra.FluentResults;

/// <summary>
/// Contract for a cancellable asynchronous operation that yields only a Result, no value.
/// </summary>
internal interface IVoidOperation
{
    Task<Result> ExecuteAsync(CancellationToken cancellationToken);
}
