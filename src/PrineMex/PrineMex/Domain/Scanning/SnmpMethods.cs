// The SNMP value readers 128's SNMP, printer and Cisco wireless scans call on the values an agent returns.
using System.Linq;
using SnmpSharpNet;

namespace PrineMex.Domain.Scanning;

public static partial class SnmpMethods
{
    /// <summary>The value as text (an octet string as text when printable, else as hex pairs); null for no value (also noSuchObject, noSuchInstance, endOfMibView).</summary>
    public static string GetSnmpString(this AsnType value) => value is null or Null ? null : value.ToString();

    /// <summary>A MAC address value as "AA:BB:CC:DD:EE:FF": six octets, or text holding twelve hex digits; null otherwise.</summary>
    public static string GetSnmpMacAddress(this AsnType value)
    {
        if (value is OctetString octets && octets.ToArray() is { Length: 6 } bytes)
            return string.Join(":", bytes.Select(b => b.ToString("X2")));
        var mac = DeviceScanHelpers.NormalizeMac(value?.ToString());
        return string.IsNullOrEmpty(mac) ? null : mac;
    }
}
