/*
 * Enumerates appliance operations through VmApplianceOperationConverter; Start 1, Shutdown 4,
 * Unknown the default.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(VmApplianceOperationConverter))]
public enum VmApplianceOperation
{
    Unknown = 0,
    Start,
    CleanShutdown,
    HardShutdown,
    Shutdown
}
