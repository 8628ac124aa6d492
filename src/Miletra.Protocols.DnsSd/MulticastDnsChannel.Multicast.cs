using System.Net;
using Miletra.MacTools;

/// <summary>
/// Missing part of 109's MulticastDnsChannel: the Ethernet address of an IP multicast group (RFC 1112 §6.4:
/// 01:00:5E and the group's low 23 bits; RFC 2464 §7: 33:33 and the group's low 32 bits).
/// </summary>
internal sealed partial class MulticastDnsChannel
{
    private static MacAddress GetIPv4MulticastMacAddress(IPAddress group)
    {
        byte[] ip = group.GetAddressBytes();
        return new MacAddress([0x01, 0x00, 0x5E, (byte)(ip[1] & 0x7F), ip[2], ip[3]]);
    }

    private static MacAddress GetIPv6MulticastMacAddress(IPAddress group)
    {
        byte[] ip = group.GetAddressBytes();
        return new MacAddress([0x33, 0x33, ip[12], ip[13], ip[14], ip[15]]);
    }
}
