/*
 * Enumerates host display states through HostDisplayConverter; Unknown, zero, is the default.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(HostDisplayConverter))]
public enum HostDisplay
{
    Unknown = 0,
    Enabled,
    DisableOnReboot,
    Disabled,
    EnableOnReboot
}
