/*
 * Flattens OT sensor scan results into one lazy sequence of found devices by walking racks, their
 * slots and each device's own nested racks recursively.
 */
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Sensors.OT;
using Miletra.Discovery.Model.OT.SensorModel;

using MassTransit;

namespace Miletra.Discovery.Hub.Application.Sensors.OT.ResultHandling.Consumers
{
    /// <summary>
    /// Handles sensor scan results (OT specific scan results).
    /// </summary>
    public partial class SensorScanResultConsumer : Consumer<SensorScanResultCommand>
    {
        private static IEnumerable<ScannedDeviceInfo> GetScannedDevices(IEnumerable<RackConfig> racks)
        {
            foreach (var foundDeviceSlots in racks.Select(x => x.Slots))
            {
                if (foundDeviceSlots.IsNullOrEmpty())
                {
                    yield break;
                }

                // Merges the found devices from all slots of one rack, keeping slot order.
                var devices = foundDeviceSlots.SelectMany(x => x.FoundDevices);

                foreach (var device in devices)
                {
                    yield return device;

                    // Each device is yielded before the devices of its nested racks, so a parent
                    // always comes before its children (depth-first pre-order).
                    foreach (var nestedDevice in GetScannedDevices(device.RackConfig))
                    {
                        yield return nestedDevice;
                    }
                }
            }
        }
    }
}
