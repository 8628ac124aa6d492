/*
 * Enumerates IPv6 modes; None, Dhcp and Static share IpConfigurationMode's numbers, and Autoconf
 * is 4.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(Ipv6ConfigurationModeConverter))]
public enum Ipv6ConfigurationMode
{
    Unknown = 0,
    None,
    Dhcp,
    Static,
    Autoconf
}
