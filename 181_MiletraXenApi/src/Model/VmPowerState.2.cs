/*
 * Enumerates VM power states through VmPowerStateConverter; Halted 1 through Suspended 4.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(VmPowerStateConverter))]
public enum VmPowerState
{
    Unknown = 0,
    Halted,
    Paused,
    Running,
    Suspended
}
