/*
 * Contract for scanning device info from a given connection and slot number, asynchronously and
 * cancellably, returning a Result.
 */
using Miletra.FluentResults;
using Miletra.Protocols.OT.Common.Model;
using Miletra.Protocols.SiemensS7.Models;

internal interface IDeviceInfoScanner
{
    Task<Result<SiemensS7DeviceInfo>> ScanDeviceInfoAsync(ConnectionInfo connectionInfo, byte slot, CancellationToken cancellationToken);
}
