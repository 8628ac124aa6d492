/*
 * Contract for asynchronously reading a list of integers, wrapped in a Result.
 */
using Miletra.FluentResults;

internal interface IIntListReader
{
    Task<Result<List<int>>> ReadIntListAsync(CancellationToken cancellationToken);
}
