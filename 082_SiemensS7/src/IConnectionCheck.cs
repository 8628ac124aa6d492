/*
 * Declares an asynchronous connection check whose outcome is a Result without a value.
 */
using Miletra.FluentResults;

internal interface IConnectionCheck
{
    Task<Result> CheckConnectionAsync(CancellationToken cancellationToken);
}
