/*
 * Wraps a TCP header held in a ByteArraySegment and reads and writes its fields in place,
 * big-endian, at fixed offsets from the segment's start. Every setter writes into the shared array
 * and clears the base class's _cachedBytes, so the next Bytes read reflects the change. Bytes
 * either copies the wrapped segment as it is, or rebuilds header plus payload when a payload
 * override is set or the segment holds only the header. The header length comes from the
 * data-offset nibble in byte 12, which both GetPayloadSlice and Bytes read.
 */
using System;
using System.Buffers.Binary;
using System.Diagnostics.CodeAnalysis;

namespace Miletra.Packet.Crafting;

public sealed class TcpPacket : Packet
{
    /// <summary>
    /// Payload copy kept after the first GetPayloadSlice call; later calls return it without
    /// rereading the buffer.
    /// </summary>
    private byte[]? payloadSlice;

    /// <summary>
    /// Builds a fresh 20-byte header with only the ports and data offset set; sequence,
    /// acknowledgment, window, checksum and urgent pointer stay zero.
    /// </summary>
    public TcpPacket(ushort sourcePort, ushort destinationPort)
    {
        byte[] bytes = new byte[20];
        BinaryPrimitives.WriteUInt16BigEndian(bytes.AsSpan(0), sourcePort);
        BinaryPrimitives.WriteUInt16BigEndian(bytes.AsSpan(2), destinationPort);
        bytes[12] = 0x50; // Data offset: 5 (20 bytes), no options, all flags cleared

        _data = new(bytes);
    }

    /// <summary>
    /// Keeps the supplied segment so all reads and writes go to its array; the 20-byte minimum
    /// keeps every fixed-offset accessor within the segment.
    /// </summary>
    internal TcpPacket(ByteArraySegment data)
    {
        if (data.Length < 20)
            throw new ArgumentException($"The supplied ByteArraySegment must be at least 20 bytes long, but {data.Length} bytes were supplied.", nameof(data));

        _data = data;
    }

    public ushort SourcePort
    {
        // Offsets are relative to _data.Offset because the segment may start partway into a larger
        // frame.
        get => BinaryPrimitives.ReadUInt16BigEndian(_data.Bytes.AsSpan(_data.Offset, 2));

        set
        {
            BinaryPrimitives.WriteUInt16BigEndian(_data.Bytes.AsSpan(_data.Offset, 2), value);
            // Clearing the cache forces Bytes to rebuild; without it Bytes would keep returning
            // the bytes from before this write.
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

    public uint SequenceNumber
    {
        get => BinaryPrimitives.ReadUInt32BigEndian(_data.Bytes.AsSpan(_data.Offset + 4, 4));

        set
        {
            BinaryPrimitives.WriteUInt32BigEndian(_data.Bytes.AsSpan(_data.Offset + 4, 4), value);
            _cachedBytes = null;
        }
    }

    public uint AcknowledgmentNumber
    {
        get => BinaryPrimitives.ReadUInt32BigEndian(_data.Bytes.AsSpan(_data.Offset + 8, 4));

        set
        {
            BinaryPrimitives.WriteUInt32BigEndian(_data.Bytes.AsSpan(_data.Offset + 8, 4), value);
            _cachedBytes = null;
        }
    }

    public ushort WindowSize
    {
        get => BinaryPrimitives.ReadUInt16BigEndian(_data.Bytes.AsSpan(_data.Offset + 14, 2));

        set
        {
            BinaryPrimitives.WriteUInt16BigEndian(_data.Bytes.AsSpan(_data.Offset + 14, 2), value);
            _cachedBytes = null;
        }
    }

    public bool Finished
    {
        // Flags live in byte 13: FIN 0x01, SYN 0x02, RST 0x04, PSH 0x08, ACK 0x10, URG 0x20; the
        // two high bits are never touched here.
        get => (_data.Bytes[_data.Offset + 13] & 0x01) != 0;
        set { ModifyFlag(0x01, value); _cachedBytes = null; }
    }

    public bool Synchronize
    {
        get => (_data.Bytes[_data.Offset + 13] & 0x02) != 0;
        set { ModifyFlag(0x02, value); _cachedBytes = null; }
    }

    public bool Reset
    {
        get => (_data.Bytes[_data.Offset + 13] & 0x04) != 0;
        set { ModifyFlag(0x04, value); _cachedBytes = null; }
    }

    public bool Push
    {
        get => (_data.Bytes[_data.Offset + 13] & 0x08) != 0;
        set { ModifyFlag(0x08, value); _cachedBytes = null; }
    }

    public bool Acknowledgment
    {
        get => (_data.Bytes[_data.Offset + 13] & 0x10) != 0;
        set { ModifyFlag(0x10, value); _cachedBytes = null; }
    }

    public bool Urgent
    {
        get => (_data.Bytes[_data.Offset + 13] & 0x20) != 0;
        set { ModifyFlag(0x20, value); _cachedBytes = null; }
    }

    /// <summary>
    /// Returns the bytes after the header, or null when there are none. Example: byte 12 = 0x80
    /// gives 8 words = 32 bytes; a 52-byte segment yields a 20-byte payload.
    /// </summary>
    protected override byte[]? GetPayloadSlice()
    {
        if (payloadSlice != null)
            return payloadSlice;

        // Data offset is in the high nibble, expressed in 32-bit words.
        int dataOffset = (_data.Bytes[_data.Offset + 12] >> 4) * 4;

        // A value below 5 words cannot cover the fixed header, so slicing from it would mix header
        // bytes into the payload.
        if (dataOffset < 20)
            throw new InvalidOperationException($"The Data Offset value {dataOffset} is less than the minimum of 20 bytes.");

        // A segment ending exactly at the header gives null, not an empty array.
        if (_data.Length <= dataOffset)
            return null;

        return payloadSlice = _data.Bytes[(_data.Offset + dataOffset)..(_data.Offset + _data.Length)];
    }

    public override byte[] Bytes
    {
        get
        {
            if (_cachedBytes != null)
                return _cachedBytes;

            // Recomputed here rather than taken from GetPayloadSlice, because the header length
            // also decides how much to copy when rebuilding.
            int dataOffset = (_data.Bytes[_data.Offset + 12] >> 4) * 4;
            if (dataOffset < 20)
                throw new InvalidOperationException($"The Data Offset value {dataOffset} is less than the minimum of 20 bytes.");

            // Fast path: nothing overridden and the segment carries payload bytes, so a copy of
            // the segment is already the whole packet. A header-only segment falls through to the
            // rebuild path even without an override.
            if (_payloadDataOverride == null && !_payloadPacketOverridden && _data.Length > dataOffset)
                return _cachedBytes = _data.Bytes[_data.Offset..(_data.Offset + _data.Length)];

            // The explicit data override wins, then the payload packet's serialized bytes, then no
            // payload.
            byte[] payloadBytes = _payloadDataOverride ?? PayloadPacket?.Bytes ?? [];
            byte[] newBytes = new byte[dataOffset + payloadBytes.Length];

            // Copies the header including any options up to dataOffset; TCP has no length field,
            // so nothing in it needs patching.
            _data.Bytes.AsSpan(_data.Offset, dataOffset).CopyTo(newBytes);
            payloadBytes.CopyTo(newBytes, dataOffset);

            return _cachedBytes = newBytes;
        }
    }

    /// <summary>
    /// Sets or clears only the bits in mask, leaving the other flag bits as they were.
    /// </summary>
    private void ModifyFlag(byte mask, bool value)
    {
        if (value)
            _data.Bytes[_data.Offset + 13] |= mask;
        else
            _data.Bytes[_data.Offset + 13] &= (byte)~mask;
    }

    /// <summary>
    /// Flags are printed as two hex digits, for example 0x12 for SYN plus ACK.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override string ToString()
        => $"TcpPacket({SourcePort}→{DestinationPort}, Flags=0x{_data.Bytes[_data.Offset + 13]:X2})";
}
