/*
 * Selects the packet transport Setup registers; raw sockets work only on Linux.
 */
namespace Miletra.Protocols.DnsSd
{
    public enum MdnsNetworkImplementation : byte
    {
        Udp,
        Pcap,
        RawSockets
    }
}
