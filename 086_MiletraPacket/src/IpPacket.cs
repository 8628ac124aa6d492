using System.Runtime.CompilerServices;

namespace Miletra.Packet;

/// <summary>
/// A high-performance, zero-allocation readonly struct for inspecting IP packets.
/// </summary>
public readonly ref struct IpPacket
{
    private readonly PacketBytes _data;
    private readonly bool _isV4;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public IpPacket(PacketBytes data, bool isV4)
    {
        _data = data;
        _isV4 = isV4;
    }

    public bool IsValid => !_data.IsEmpty && HeaderLength > 0 && _data.HasMinimumLength(HeaderLength);
    
    public bool IsIPv4 => _isV4;
    
    /// <summary>
    /// The protocol byte sits at offset 9 in IPv4 and, as next header, at offset 6 in IPv6; IPv6
    /// extension headers are not followed.
    /// </summary>
    public IpProtocol Protocol => _isV4
        ? (_data.IsLongerThan(9) ? _data[9].AsIpProtocol() : IpProtocol.None)
        : (_data.IsLongerThan(6) ? _data[6].AsIpProtocol() : IpProtocol.None);

    public PacketBytes SrcIp => _isV4 ? _data[12..16] : _data[8..24];
    public PacketBytes DstIp => _isV4 ? _data[16..20] : _data[24..40];

    /// <summary>
    /// Returns 40 for IPv6, or the dynamically calculated length for IPv4.
    /// </summary>
    public int HeaderLength
    {
        get
        {
            // IPv6 has a fixed 40-byte header; 0 marks too little data.
            if (!_isV4) return _data.IsShorterThan(40) ? 0 : 40;
            // IHL is the low nibble of byte 0, counted in 32-bit words; for 0x45 that is 5 * 4 =
            // 20 bytes. An IHL below 5 gives less than 20, and 0 makes IsValid false.
            return (this._data.IsShorterThan(20)) ? 0 :
                ((this._data[0].AsZeroIfNull() & 0x0F)) * 4;
        }
    }

    /// <summary>
    /// An IHL claiming more bytes than were captured yields an empty payload.
    /// </summary>
    public PacketBytes Payload => _data.IsShorterThan(HeaderLength) ? PacketBytes.Empty : _data[HeaderLength..];
    
    /// <summary>
    /// Safely attempts to extract a TCP packet from the IP payload.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool TryGetTcp(out TcpPacket tcpPacket)
    {
        tcpPacket = default;

        // A zero header length means the header was cut short, so no transport payload can be
        // located.
        if (HeaderLength == 0 || Protocol != IpProtocol.Tcp || _data.IsShorterThan(HeaderLength)) 
            return false;

        tcpPacket = new TcpPacket(Payload);
        return true;
    }
    
    /// <summary>
    /// Safely attempts to extract a UDP packet from the IP payload.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool TryGetUdp(out UdpPacket udpPacket)
    {
        udpPacket = default;

        if (HeaderLength == 0 || Protocol != IpProtocol.Udp || _data.IsShorterThan(HeaderLength)) 
            return false;

        udpPacket = new UdpPacket(Payload);
        return true;
    }
}
