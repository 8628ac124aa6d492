using System.Buffers.Binary;
using System.Net;

/// <summary>
/// Missing part of 101's NeighborSolicitationBuilder: the ICMPv6 checksum (RFC 4443 §2.3) over the IPv6 pseudo-header
/// (source, destination, upper-layer length, next header 58) and the ICMPv6 message (checksum field zero).
/// </summary>
internal sealed partial class NeighborSolicitationBuilder
{
    private static ushort CalculateChecksum(IPAddress source, IPAddress destination, byte[] icmpMessage)
    {
        ulong sum = 0;
        Span<byte> address = stackalloc byte[16];
        source.TryWriteBytes(address, out _);
        sum += SumWords(address);
        destination.TryWriteBytes(address, out _);
        sum += SumWords(address);
        sum += (uint)icmpMessage.Length;
        sum += 58;

        byte[] message = (byte[])icmpMessage.Clone();
        message[2] = 0;
        message[3] = 0;
        sum += SumWords(message);

        while (sum >> 16 != 0)
            sum = (sum & 0xFFFF) + (sum >> 16);
        return (ushort)~sum;
    }

    private static ulong SumWords(ReadOnlySpan<byte> data)
    {
        ulong sum = 0;
        int i = 0;
        for (; i + 1 < data.Length; i += 2)
            sum += BinaryPrimitives.ReadUInt16BigEndian(data.Slice(i, 2));
        if (i < data.Length)
            sum += (uint)(data[i] << 8);
        return sum;
    }
}
