/*
 * Contract for reading rack configurations for a connection and slot, with a rack-scan flag,
 * returned as a Result.
 */
using Miletra.FluentResults;
using Miletra.Protocols.OT.Common.Model;
using Miletra.Protocols.SiemensS7.Models;

internal interface IRackConfigReader
{
    Task<Result<List<RackConfig>>> ReadRackConfigsAsync(ConnectionInfo connectionInfo, byte slot, bool enableRackConfigScan, CancellationToken cancellationToken);
}
