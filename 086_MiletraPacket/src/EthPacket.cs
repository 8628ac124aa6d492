/*
 * Reads an Ethernet frame in place: MAC addresses come from fixed slices, and TryGetIp passes the
 * bytes after the 14-byte header to an IpPacket flagged IPv4 or IPv6 by EtherType.
 */
using System.Runtime.CompilerServices;

namespace Miletra.Packet;

/// <summary>
/// A high-performance, zero-allocation readonly struct for inspecting Ethernet frames.
/// </summary>
public readonly ref partial struct EthPacket
{
    private readonly PacketBytes _data;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public EthPacket(PacketBytes data) => _data = data;
    
    public bool IsValid => !_data.IsEmpty && _data.HasMinimumLength(HeaderLength);
    
    public PacketBytes DstMac => _data[..6]; 
    public PacketBytes SrcMac => _data[6..12];     
    
    public static int HeaderLength => 14;
    /// <summary>
    /// For a frame shorter than 14 bytes, the range indexer returns Empty, so TryGetIp stops at its
    /// IsEmpty check.
    /// </summary>
    public PacketBytes Payload => _data[HeaderLength..];
    
    public bool TryGetIp(out IpPacket ipPacket)
    {
        ipPacket = default;

        var payload = Payload;
        if (payload.IsEmpty) return false;

        // 0x0800 selects IPv4 and 0x86DD selects IPv6; any other value returns false with a
        // default packet.
        switch ((int)EtherType)
        {
            case 0x0800:
                ipPacket = new IpPacket(payload, true);
                return true;

            case 0x86DD:
                ipPacket = new IpPacket(payload, false);
                return true;

            default:
                return false;
        }
    }
}
