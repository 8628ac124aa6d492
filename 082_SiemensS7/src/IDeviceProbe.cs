/*
 * Declares an asynchronous probe that yields device name information wrapped in a Result.
 */
using Miletra.FluentResults;

internal interface IDeviceProbe
{
    Task<Result<DeviceNameInfo>> ProbeAsync(CancellationToken cancellationToken);
}
