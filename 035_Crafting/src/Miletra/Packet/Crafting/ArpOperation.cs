/*
 * ARP operation codes: request and response, as carried in ARP packets.
 */
namespace Miletra.Packet.Crafting;

public enum ArpOperation : ushort
{
    Request = 0x0001,
    Response = 0x0002
}
