/*
 * ICMPv6 message type values, stored as one byte.
 */
namespace Miletra.Packet.Crafting;

public enum IcmpV6Type : byte
{
    DestinationUnreachable = 0x01,
    NeighborSolicitation = 0x87,
    NeighborAdvertisement = 0x88
}
