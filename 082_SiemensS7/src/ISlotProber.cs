/*
 * Contract for probing a slot by byte number asynchronously, reporting a Result.
 */
using Miletra.FluentResults;

internal interface ISlotProber
{
    Task<Result> ProbeSlotAsync(byte slot, CancellationToken cancellationToken);
}
