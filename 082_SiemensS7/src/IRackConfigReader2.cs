/*
 * Declares an asynchronous read of rack configurations from one IP address, scanning a given
 * number of racks and returning them as a list.
 */
using System.Net;
using Miletra.FluentResults;
using Miletra.Protocols.SiemensS7.Models;

internal interface IRackConfigReader2
{
    Task<Result<List<RackConfig>>> ReadRackConfigsAsync(int rackCountToScan, bool useOnlyR0SlotR2, IPAddress ipAddress, CancellationToken cancellationToken);
}
