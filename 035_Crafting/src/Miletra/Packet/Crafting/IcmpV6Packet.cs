/*
 * Models an ICMPv6 message as a 4-byte header of type, code and checksum followed by a payload,
 * and unlike ICMPv4 it has a public constructor. All three header fields are edited in place, and
 * each setter clears _cachedBytes. The checksum is stored as assigned and never computed here.
 * Bytes copies the stored message, or rebuilds it from the header and the override or child bytes.
 */
using System;
using System.Buffers.Binary;
using System.Runtime.CompilerServices;


namespace Miletra.Packet.Crafting
{
    /// <summary>
    /// ICMPv6 packet. Same 4-byte fixed header as ICMPv4 (type, code, checksum)
    /// but with a larger type-value space (RFC 4443).
    /// </summary>
    public sealed class IcmpV6Packet : Packet
    {
        private byte[]? _payloadSlice;

        /// <summary>
        /// A segment of exactly 4 bytes is accepted as a header with an empty payload.
        /// </summary>
        public IcmpV6Packet(ByteArraySegment segment)
        {
            if (segment.Length < 4)
                throw new ArgumentException($"Signal was received that is not a valid ICMPv6 packet. It was {segment.Length} bytes.", nameof(segment));
            _data = segment;
        }

        /// <summary>
        /// A single byte at offset 0; the cast accepts any value, including ones the enum does not
        /// name.
        /// </summary>
        public IcmpV6Type Type
        {
            get => (IcmpV6Type)_data.Bytes[_data.Offset];
            set { _data.Bytes[_data.Offset] = (byte)value; _cachedBytes = null; }
        }

        public byte Code
        {
            get => _data.Bytes[_data.Offset + 1];
            set { _data.Bytes[_data.Offset + 1] = value; _cachedBytes = null; }
        }

        /// <summary>
        /// Bytes 2 and 3, big-endian; assigning a value does not check it against the message
        /// contents.
        /// </summary>
        public ushort Checksum
        {
            get => BinaryPrimitives.ReadUInt16BigEndian(_data.Bytes.AsSpan(_data.Offset + 2, 2));
            set { BinaryPrimitives.WriteUInt16BigEndian(_data.Bytes.AsSpan(_data.Offset + 2, 2), value); _cachedBytes = null; }
        }

        protected override byte[]? GetPayloadSlice()
        {
            if (_payloadSlice != null) return _payloadSlice;
            // Slicing starts after the 4-byte header, and range indexing returns a separate copy.
            if (_data.Length <= 4) return null;
            return _payloadSlice = _data.Bytes[(_data.Offset + 4)..(_data.Offset + _data.Length)];
        }

        public override byte[] Bytes
        {
            get
            {
                if (_cachedBytes != null) return _cachedBytes;
                // An unmodified message with a payload is returned as a copy of the stored
                // segment.
                if (_payloadDataOverride == null && !_payloadPacketOverridden && _data.Length > 4)
                    return _cachedBytes = _data.Bytes[_data.Offset..(_data.Offset + _data.Length)];
                // Priority is override bytes, then the child's bytes, then an empty payload.
                var pay     = _payloadDataOverride ?? PayloadPacket?.Bytes ?? [];
                var payload = new byte[4 + pay.Length];
                _data.Bytes.AsSpan(_data.Offset, 4).CopyTo(payload);
                pay.CopyTo(payload, 4);
                return _cachedBytes = payload;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override string ToString()
        {
            return $"[IcmpV6Packet: Type:{Type} Code:{Code}]";
        }
    }
}
