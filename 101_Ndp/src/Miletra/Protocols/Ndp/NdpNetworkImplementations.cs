/*
 * Byte-sized choice that Setup reads to decide which INetworkNdpClient type is registered.
 */
namespace Miletra.Protocols.Ndp;

public enum NdpNetworkImplementations : byte
{
    Pcap,
    RawSockets,
    CustomSocketImplementation
}
