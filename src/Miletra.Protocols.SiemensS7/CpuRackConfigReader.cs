using Miletra.FluentResults;
using Miletra.Protocols.OT.Common.Model;
using Miletra.Protocols.SiemensS7.Models;

/// <summary>Rack configuration held by the CPU at a rack/slot: connect there, then the rack scan (RackConfigReader).</summary>
internal sealed class CpuRackConfigReader(ISlotConnector slotConnector, IRackScanner rackScanner) : IRackConfigReader
{
    public async Task<Result<List<RackConfig>>> ReadRackConfigsAsync(ConnectionInfo connectionInfo, byte slot, bool enableRackConfigScan, CancellationToken cancellationToken)
    {
        var connected = await slotConnector.ConnectSlotAsync(connectionInfo, slot, cancellationToken);
        if (connected.IsFailed)
            return connected.ToResult<List<RackConfig>>();
        return await rackScanner.ScanRacksAsync(enableRackConfigScan, connectionInfo.IpAddress, cancellationToken);
    }
}
