/*
 * Contract for asynchronously obtaining a DeviceIdentity, wrapped in a Result; cancellable.
 */
using Miletra.FluentResults;

internal interface IRawInfoProvider
{
    Task<Result<DeviceIdentity>> GetRawInfoAsync(CancellationToken cancellationToken);
}
