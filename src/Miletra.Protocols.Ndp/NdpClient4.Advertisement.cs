using System.Net;
using System.Net.NetworkInformation;

/// <summary>
/// Missing part of 101's NdpClient4: picks the target's Neighbor Advertisement out of a frame received on the
/// AF_PACKET socket (Ethernet, IPv6 from the target, ICMPv6 type 136); the MAC is the frame's source, as the pcap
/// and custom clients of 101 take it.
/// </summary>
internal sealed partial class NdpClient4
{
    private const int EthernetHeaderLength = 14;
    private const int Ipv6HeaderLength = 40;

    private static bool TryReadNeighborAdvertisement(ReadOnlySpan<byte> frame, IPAddress targetAddress, out PhysicalAddress? macAddress)
    {
        macAddress = null;
        if (frame.Length < EthernetHeaderLength + Ipv6HeaderLength + 4
            || frame[12] != 0x86 || frame[13] != 0xDD                // EtherType IPv6
            || frame[EthernetHeaderLength + 6] != 58                 // next header ICMPv6
            || frame[EthernetHeaderLength + Ipv6HeaderLength] != 136) // Neighbor Advertisement
            return false;

        if (!new IPAddress(frame.Slice(EthernetHeaderLength + 8, 16)).Equals(targetAddress))
            return false;

        macAddress = new PhysicalAddress(frame.Slice(6, 6).ToArray());
        return true;
    }
}
