/*
 * Contract for fetching rack configurations for a connection, given a rack-scan flag and a
 * manufacturer string, asynchronously as a Result.
 */
using Miletra.FluentResults;
using Miletra.Protocols.OT.Common.Model;
using Miletra.Protocols.SiemensS7.Models;

internal interface IRackConfigFetcher
{
    Task<Result<List<RackConfig>>> FetchRackConfigsAsync(ConnectionInfo connectionInfo, bool enableRackConfigScan, string manufacturer, CancellationToken cancellationToken);
}
