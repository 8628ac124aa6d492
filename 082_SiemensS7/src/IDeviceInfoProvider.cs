/*
 * Contract for asynchronously fetching Siemens S7 device info, wrapped in a Result; cancellable.
 */
using Miletra.FluentResults;
using Miletra.Protocols.SiemensS7.Models;

internal interface IDeviceInfoProvider
{
    Task<Result<SiemensS7DeviceInfo>> FetchDeviceInfoAsync(CancellationToken cancellationToken);
}
