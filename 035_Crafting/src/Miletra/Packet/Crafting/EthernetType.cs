/*
 * EtherType values identifying the protocol carried in an Ethernet frame.
 */
namespace Miletra.Packet.Crafting;

public enum EthernetType : ushort
{
    IPv4 = 0x0800,
    IPv6 = 0x86DD,
    Arp = 0x0806,
    Profinet = 0x8892,
    VLanTaggedFrame = 0x8100
}
