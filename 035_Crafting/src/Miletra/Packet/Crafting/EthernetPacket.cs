/*
 * Models an Ethernet II frame on top of a byte segment, either as a freshly built 14-byte header
 * or wrapped around received frame bytes. The header fields are read and written directly in that
 * segment, and every setter clears _cachedBytes so that Bytes is rebuilt on its next use.
 * ParsePayload hands the bytes after the header to an IPv4, IPv6 or ARP packet chosen by the
 * stored type. Bytes then returns either a copy of the frame as stored or the header followed by
 * the override bytes or the child packet's bytes.
 */
using System;
using System.Buffers.Binary;
using Miletra.MacTools;
using System.Runtime.CompilerServices;


namespace Miletra.Packet.Crafting
{
    /// <summary>
    /// Ethernet II frame. Wire layout: dst(6) + src(6) + type(2) + payload.
    /// </summary>
    public sealed class EthernetPacket : Packet
    {
        /// <summary>
        /// Read once at construction and never reread, so ParsePayload and ToString use this value
        /// rather than bytes 12-13 of the buffer.
        /// </summary>
        private readonly EthernetType _type;
        /// <summary>
        /// Copy of the bytes after the header, made on the first GetPayloadSlice call and reused
        /// afterwards without being cleared.
        /// </summary>
        private byte[]? _payloadSlice;

        /// <summary>
        /// Builds the header only; a payload is attached later through PayloadData or
        /// PayloadPacket, and until then Bytes yields just these 14 bytes.
        /// </summary>
        public EthernetPacket(MacAddress src, MacAddress dst, EthernetType type)
        {
            byte[] buf = new byte[14];
            dst.CopyTo(buf.AsSpan(0, 6));
            src.CopyTo(buf.AsSpan(6, 6));
            // The type is written most significant byte first, so a value of 0x1234 becomes bytes
            // 0x12, 0x34 at offsets 12 and 13.
            BinaryPrimitives.WriteUInt16BigEndian(buf.AsSpan(12), (ushort)type);
            _data = new ByteArraySegment(buf);
            _type = type;
        }

        internal EthernetPacket(ByteArraySegment segment)
        {
            // A segment of exactly 14 bytes is accepted as a header-only frame; anything shorter
            // cannot hold both addresses and the type.
            if (segment.Length < 14)
                throw new ArgumentException($"Signal was received that is not a valid Ethernet packet. It was {segment.Length} bytes.", nameof(segment));
            _data = segment;
            _type = (EthernetType)BinaryPrimitives.ReadUInt16BigEndian(
                _data.Bytes.AsSpan(_data.Offset + 12));
        }

        public EthernetType Type => _type;

        public MacAddress SourceHardwareAddress
        {
            get => new(_data.Bytes.AsSpan(_data.Offset + 6, 6));
            set { value.CopyTo(_data.Bytes.AsSpan(_data.Offset + 6, 6)); _cachedBytes = null; }
        }

        public MacAddress DestinationHardwareAddress
        {
            get => new(_data.Bytes.AsSpan(_data.Offset, 6));
            set { value.CopyTo(_data.Bytes.AsSpan(_data.Offset, 6)); _cachedBytes = null; }
        }

        protected override Packet? ParsePayload()
        {
            // With nothing past the header there is no child to parse, and PayloadPacket caches
            // this null.
            if (_data.Length <= 14)
                return null;
            var sub = _data.Slice(14, _data.Length - 14);
            // Any other type yields null, which leaves the payload reachable only as raw bytes
            // through PayloadData.
            return _type switch
            {
                EthernetType.IPv4 => new IPv4Packet(sub),
                EthernetType.IPv6 => new IPv6Packet(sub),
                EthernetType.Arp  => new ArpPacket(sub),
                _                 => null
            };
        }

        protected override byte[]? GetPayloadSlice()
        {
            if (_payloadSlice != null) return _payloadSlice;
            if (_data.Length <= 14) return null;
            // Array range indexing copies, so the result is a separate array: for Offset 100 and
            // Length 60 it holds indices 114 to 159, 46 bytes.
            return _payloadSlice = _data.Bytes[(_data.Offset + 14)..(_data.Offset + _data.Length)];
        }

        public override byte[] Bytes
        {
            get
            {
                if (_cachedBytes != null) return _cachedBytes;
                // When nothing was overridden and a payload exists, the stored frame is already
                // the wire form and is copied as one block; a header-only frame falls through and
                // is rebuilt with an empty payload.
                if (_payloadDataOverride == null && !_payloadPacketOverridden && _data.Length > 14)
                    return _cachedBytes = _data.Bytes[_data.Offset..(_data.Offset + _data.Length)];
                // Override bytes win over the child packet, and an absent child gives an empty
                // payload.
                var pay     = _payloadDataOverride ?? PayloadPacket?.Bytes ?? [];
                var payload = new byte[14 + pay.Length];
                // The header comes from the live buffer, so address changes made through the
                // setters appear in the output.
                _data.Bytes.AsSpan(_data.Offset, 14).CopyTo(payload);
                pay.CopyTo(payload, 14);
                return _cachedBytes = payload;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override string ToString()
        {
            return $"[EthernetPacket: Type: {_type} Src:{SourceHardwareAddress} Dst:{DestinationHardwareAddress}]";
        }
    }
}
