/*
 * Enumerates IPv4 configuration modes through IpConfigurationModeConverter; Unknown is the default
 * zero.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(IpConfigurationModeConverter))]
public enum IpConfigurationMode
{
    Unknown = 0,
    None,
    Dhcp,
    Static
}
