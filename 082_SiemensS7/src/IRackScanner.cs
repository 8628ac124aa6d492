/*
 * Contract for scanning racks given a scan flag and local IP address, returning configurations in
 * a Result.
 */
using System.Net;
using Miletra.FluentResults;
using Miletra.Protocols.SiemensS7.Models;

internal interface IRackScanner
{
    Task<Result<List<RackConfig>>> ScanRacksAsync(bool enableRackConfigScan, IPAddress localIpAddress, CancellationToken cancellationToken);
}
