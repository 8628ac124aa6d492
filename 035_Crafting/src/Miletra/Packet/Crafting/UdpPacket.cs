/*
 * Same in-place wrapper pattern for the 8-byte UDP header: the port setters write into the shared
 * segment and clear the cached bytes. When rebuilding, Bytes appends the payload and rewrites the
 * length field at offset 4 to match.
 */
using System;
using System.Buffers.Binary;
using System.Diagnostics.CodeAnalysis;

namespace Miletra.Packet.Crafting;

public sealed partial class UdpPacket : Packet
{
    /// <summary>
    /// Payload copy kept after the first call, like the TCP slice.
    /// </summary>
    private byte[]? payloadSlice;

    /// <summary>
    /// The length field starts at 8 (header only); the checksum stays zero.
    /// </summary>
    public UdpPacket(ushort sourcePort, ushort destinationPort)
    {
        byte[] bytes = new byte[8];
        BinaryPrimitives.WriteUInt16BigEndian(bytes.AsSpan(0), sourcePort);
        BinaryPrimitives.WriteUInt16BigEndian(bytes.AsSpan(2), destinationPort);
        BinaryPrimitives.WriteUInt16BigEndian(bytes.AsSpan(4), 8); // Minimum length is 8 (header only)

        _data = new(bytes);
    }

    internal UdpPacket(ByteArraySegment data)
    {
        // Eight bytes cover the whole fixed header, so every accessor stays in range.
        if (data.Length < 8)
            throw new ArgumentException($"The supplied ByteArraySegment must be at least 8 bytes long, but {data.Length} bytes were supplied.", nameof(data));

        _data = data;
    }

    public ushort SourcePort
    {
        get => BinaryPrimitives.ReadUInt16BigEndian(_data.Bytes.AsSpan(_data.Offset, 2));

        set
        {
            BinaryPrimitives.WriteUInt16BigEndian(_data.Bytes.AsSpan(_data.Offset, 2), value);
            _cachedBytes = null;
        }
    }

    public ushort DestinationPort
    {
        get => BinaryPrimitives.ReadUInt16BigEndian(_data.Bytes.AsSpan(_data.Offset + 2, 2));

        set
        {
            BinaryPrimitives.WriteUInt16BigEndian(_data.Bytes.AsSpan(_data.Offset + 2, 2), value);
            _cachedBytes = null;
        }
    }

    protected override byte[]? GetPayloadSlice()
    {
        if (payloadSlice != null)
            return payloadSlice;

        // A header-only datagram has no payload and gives null.
        if (_data.Length <= 8)
            return null;

        return payloadSlice = _data.Bytes[(_data.Offset + 8)..(_data.Offset + _data.Length)];
    }

    public override byte[] Bytes
    {
        get
        {
            if (_cachedBytes != null)
                return _cachedBytes;

            // The fast path returns the segment copy with its stored length field unchanged.
            if (_payloadDataOverride == null && !_payloadPacketOverridden && _data.Length > 8)
                return _cachedBytes = _data.Bytes[_data.Offset..(_data.Offset + _data.Length)];

            byte[] payloadBytes = _payloadDataOverride ?? PayloadPacket?.Bytes ?? [];
            int totalLength = 8 + payloadBytes.Length;

            // The length field is 16 bits; for example, a 65,528-byte payload gives 65,536 and
            // throws.
            if (totalLength > ushort.MaxValue)
                throw new InvalidOperationException($"The length of the UDP packet ({totalLength} bytes) is greater than the maximum size of {ushort.MaxValue} bytes.");

            byte[] newBytes = new byte[totalLength];

            _data.Bytes.AsSpan(_data.Offset, 8).CopyTo(newBytes);
            // Overwrites the copied length with the real total, for example 8 + 100 payload bytes
            // = 108.
            BinaryPrimitives.WriteUInt16BigEndian(newBytes.AsSpan(4), (ushort)totalLength);
            payloadBytes.CopyTo(newBytes, 8);

            return _cachedBytes = newBytes;
        }
    }

    [ExcludeFromCodeCoverage]
    public override string ToString()
        => $"UdpPacket({SourcePort}→{DestinationPort})";
}
