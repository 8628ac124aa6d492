/*
 * IP protocol numbers, as carried in the IPv4 protocol or IPv6 next-header byte.
 */
namespace Miletra.Packet.Crafting;

public enum ProtocolType : byte
{
    Icmp = 1,
    Tcp = 6,
    Udp = 17,
    IcmpV6 = 58
}
