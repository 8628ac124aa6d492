/*
 * Declares a scanner for S7 1200 and 1500 series devices that queries one IP address
 * asynchronously and returns device information in a Result.
 */
using System.Net;
using Miletra.FluentResults;
using Miletra.Protocols.SiemensS7.Models;

namespace Miletra.Protocols.SiemensS7.Series1200And1500;

/// <summary>
/// https://en.wikipedia.org/wiki/Siemens_S7_programming_protocol
/// </summary>
public interface ISiemensS7Series1200And1500Scanner
{
    Task<Result<SiemensS7DeviceInfo>> Execute(IPAddress ipAddress, CancellationToken cancellationToken);
    /// <summary>
    /// This overload takes explicit scanner settings; the other overload takes none.
    /// </summary>
    Task<Result<SiemensS7DeviceInfo>> Execute(IPAddress ipAddress, SiemensS7Series1200And1500ScannerSettings settings, CancellationToken cancellationToken);
}
