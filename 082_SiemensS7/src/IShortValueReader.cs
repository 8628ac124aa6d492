/*
 * Contract for asynchronously reading a single short value, wrapped in a Result.
 */
using Miletra.FluentResults;

internal interface IShortValueReader
{
    Task<Result<short>> ReadShortValueAsync(CancellationToken cancellationToken);
}
