/*
 * Contract for asynchronously reading Siemens S7 device info, returned inside a Result;
 * cancellable.
 */
using Miletra.FluentResults;
using Miletra.Protocols.SiemensS7.Models;

internal interface IDeviceInfoReader
{
    Task<Result<SiemensS7DeviceInfo>> ReadDeviceInfoAsync(CancellationToken cancellationToken);
}
