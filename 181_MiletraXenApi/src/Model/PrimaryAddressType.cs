/*
 * Enumerates primary address types through PrimaryAddressTypeConverter; Ipv4 1, Ipv6 2.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(PrimaryAddressTypeConverter))]
public enum PrimaryAddressType
{
    Unknown = 0,
    Ipv4,
    Ipv6
}
