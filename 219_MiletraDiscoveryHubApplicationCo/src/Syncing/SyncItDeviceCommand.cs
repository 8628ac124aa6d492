/*
 * Plain record pairing a device with a reference timestamp; it implements no request interface.
 */
using Miletra.Discovery.Model.IT.Device;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record SyncItDeviceCommand(Device Device, DateTimeOffset ReferenceDate);
