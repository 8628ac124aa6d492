/*
 * Builds a packet's bytes from a source hardware address, source IP and target IP.
 */
using System.Net;
using System.Net.NetworkInformation;

internal interface IPacketBuilder
{
    byte[] BuildPacket(PhysicalAddress sourcePhysicalAddress, IPAddress sourceIpAddress, IPAddress targetIpAddress);
}
