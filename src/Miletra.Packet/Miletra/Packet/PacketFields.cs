using System.Buffers.Binary;

namespace Miletra.Packet;

// The header fields the parsers and their callers read that the first commit lacks (big-endian, as on the wire;
// a field cut short reads as 0).

public readonly ref partial struct EthPacket
{
    /// <summary>EtherType at bytes 12-13 (0x0800 IPv4, 0x0806 ARP, 0x86DD IPv6).</summary>
    public ushort EtherType => _data.Get(12..14, BinaryPrimitives.ReadUInt16BigEndian);
}

public readonly ref partial struct TcpPacket
{
    public uint SequenceNumber => bytes.Get(4..8, TcpParsers.UIntParser ??= BinaryPrimitives.ReadUInt32BigEndian);
}

public readonly ref partial struct UdpPacket
{
    public ushort SrcPort => bytes.Get(0..2, UdpParsers.UShortParser ??= BinaryPrimitives.ReadUInt16BigEndian);
    public ushort DstPort => bytes.Get(2..4, UdpParsers.UShortParser ??= BinaryPrimitives.ReadUInt16BigEndian);
}

public static class PacketBytesEnumeration
{
    /// <summary>Lets <c>foreach</c> walk the bytes of a <see cref="PacketBytes"/>.</summary>
    public static ReadOnlySpan<byte>.Enumerator GetEnumerator(this PacketBytes bytes) => bytes.Bytes.GetEnumerator();
}
