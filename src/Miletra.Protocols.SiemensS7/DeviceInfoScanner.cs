using Miletra.FluentResults;
using Miletra.Protocols.OT.Common.Model;
using Miletra.Protocols.SiemensS7.Models;

/// <summary>Device info of the module the scope is connected to, or of the module at a given rack/slot.</summary>
internal sealed class DeviceInfoScanner(ISlotConnector slotConnector, IDeviceInfoReader deviceInfoReader) : IDeviceInfoProvider, IDeviceInfoScanner
{
    public Task<Result<SiemensS7DeviceInfo>> FetchDeviceInfoAsync(CancellationToken cancellationToken) =>
        deviceInfoReader.ReadDeviceInfoAsync(cancellationToken);

    public async Task<Result<SiemensS7DeviceInfo>> ScanDeviceInfoAsync(ConnectionInfo connectionInfo, byte slot, CancellationToken cancellationToken)
    {
        var connected = await slotConnector.ConnectSlotAsync(connectionInfo, slot, cancellationToken);
        if (connected.IsFailed)
            return connected.ToResult<SiemensS7DeviceInfo>();
        return await deviceInfoReader.ReadDeviceInfoAsync(cancellationToken);
    }
}
