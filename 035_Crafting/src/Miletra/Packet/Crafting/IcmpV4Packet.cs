/*
 * Wraps ICMPv4 bytes that IPv4 parsing finds, since the only constructor is internal. TypeCode
 * reads the first two bytes as a single value. Everything after the first 4 bytes counts as
 * payload, and Bytes either copies the stored bytes or joins those 4 bytes with the override or
 * the child's bytes.
 */
using System;
using System.Buffers.Binary;
using System.Runtime.CompilerServices;


namespace Miletra.Packet.Crafting
{
    /// <summary>
    /// ICMPv4 packet.
    /// </summary>
    public sealed class IcmpV4Packet : Packet
    {
        private byte[]? _payloadSlice;

        /// <summary>
        /// Segments shorter than 8 bytes are rejected, even though the payload split happens at
        /// byte 4.
        /// </summary>
        internal IcmpV4Packet(ByteArraySegment segment)
        {
            if (segment.Length < 8)
                throw new ArgumentException($"Signal was received that is not a valid ICMP packet. It was {segment.Length} bytes.", nameof(segment));
            _data = segment;
        }

        /// <summary>
        /// Type is the high byte and code is the low byte, so type 3 with code 1 reads as 0x0301.
        /// </summary>
        public IcmpV4TypeCode TypeCode =>
            (IcmpV4TypeCode)BinaryPrimitives.ReadUInt16BigEndian(
                _data.Bytes.AsSpan(_data.Offset, 2));

        protected override byte[]? GetPayloadSlice()
        {
            if (_payloadSlice != null) return _payloadSlice;
            // A packet of exactly 4 bytes has no payload slice.
            if (_data.Length <= 4) return null;
            return _payloadSlice = _data.Bytes[(_data.Offset + 4)..(_data.Offset + _data.Length)];
        }

        public override byte[] Bytes
        {
            get
            {
                if (_cachedBytes != null) return _cachedBytes;
                // Without any override, the stored bytes are copied unchanged.
                if (_payloadDataOverride == null && !_payloadPacketOverridden && _data.Length > 4)
                    return _cachedBytes = _data.Bytes[_data.Offset..(_data.Offset + _data.Length)];
                // Override bytes take priority over the child packet; an empty array is used when
                // neither exists.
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
            return $"[IcmpV4Packet: TypeCode:{TypeCode}]";
        }
    }
}
