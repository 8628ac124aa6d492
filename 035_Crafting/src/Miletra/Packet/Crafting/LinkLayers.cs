/*
 * Link-layer framing a packet starts with: Ethernet or raw.
 */
namespace Miletra.Packet.Crafting;

public enum LinkLayers
{
	Ethernet = 1,
	Raw = 101
}
