/*
 * Contract for asynchronously obtaining DeviceNameInfo, wrapped in a Result; cancellable.
 */
using Miletra.FluentResults;

internal interface IPartInfoSource
{
    Task<Result<DeviceNameInfo>> GetPartInfoAsync(CancellationToken cancellationToken);
}
