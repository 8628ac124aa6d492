namespace Miletra.Protocols.Arp;

/// <summary>
/// Network implementation options for sending and receiving Address Resolution Protocol (ARP) packets.
/// </summary>
public enum ArpNetworkImplementations : byte
{
    /// <remarks>
    /// Uses Npcap, which only supports Windows.
    /// </remarks>
    Pcap,
    /// <remarks>
    /// Uses raw network sockets, which require root access on unix-based platforms.
    /// Windows platforms do not have root.
    /// </remarks>
    RawSockets,
    /// <remarks>
    /// Uses a library-user provided implementation.
    /// </remarks>
    CustomSocketImplementation
}
