using System.Buffers.Binary;
using Miletra.IpTools;

namespace Miletra.Packet.Crafting;

public sealed partial class UdpPacket
{
    /// <summary>
    /// Writes the length and checksum fields of the header for the current payload (RFC 768: one's complement
    /// sum over the IPv4/IPv6 pseudo header, the UDP header and the payload; a sum of 0 is sent as 0xFFFF).
    /// Call after the payload is set and before the IP checksum.
    /// </summary>
    public void UpdateUdpChecksum(NetAddress source, NetAddress destination)
    {
        byte[] payload = PayloadData ?? [];
        int length = 8 + payload.Length;
        if (length > ushort.MaxValue)
            throw new InvalidOperationException($"The length of the UDP packet ({length} bytes) is greater than the maximum size of {ushort.MaxValue} bytes.");

        Span<byte> header = _data.Bytes.AsSpan(_data.Offset, 8);
        BinaryPrimitives.WriteUInt16BigEndian(header[4..], (ushort)length);
        header[6] = 0;
        header[7] = 0;

        Span<byte> address = stackalloc byte[16];
        if (!source.TryWriteBytes(address, out int written))
            throw new ArgumentException("The source address is not valid.", nameof(source));
        ulong sum = Checksums.ComputeChecksum(address[..written]);
        if (!destination.TryWriteBytes(address, out written))
            throw new ArgumentException("The destination address is not valid.", nameof(destination));
        sum += Checksums.ComputeChecksum(address[..written]);
        sum += 17u + (uint)length;
        sum += Checksums.ComputeChecksum(header);
        sum += Checksums.ComputeChecksum(payload);

        while (sum >> 16 != 0)
            sum = (sum & 0xFFFF) + (sum >> 16);
        ushort checksum = (ushort)~sum;
        BinaryPrimitives.WriteUInt16BigEndian(header[6..], checksum == 0 ? (ushort)0xFFFF : checksum);
        _cachedBytes = null;
    }
}
