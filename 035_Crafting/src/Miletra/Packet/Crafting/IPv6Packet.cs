/*
 * Models an IPv6 packet as a fixed 40-byte header followed by a payload, with no handling of
 * extension headers. HopLimit and TimeToLive both read and write byte 7, and NextHeader and
 * Protocol both read and write byte 6, so either name of a pair changes the other. Setters change
 * the shared buffer in place and clear _cachedBytes. When Bytes rebuilds the packet it writes the
 * payload length into the new array only, never into the stored header.
 */
using System;
using System.Buffers.Binary;
using System.Runtime.CompilerServices;
using Miletra.IpTools;

namespace Miletra.Packet.Crafting
{
    /// <summary>
    /// IPv6 packet.
    /// </summary>
    public sealed class IPv6Packet : IPPacket
    {
        /// <summary>
        /// Copy of the bytes after the 40-byte header, made on first use and never cleared.
        /// </summary>
        private byte[]? _payloadSlice;

        /// <summary>
        /// Traffic class, flow label, payload length, next header and hop limit all start at zero.
        /// </summary>
        public IPv6Packet(NetAddress src, NetAddress dst)
        {
            byte[] buf = new byte[40];
            buf[0] = 0x60; // version 6
            // Each address must write exactly 16 bytes, or the constructor throws.
            if (!src.TryWriteBytes(buf.AsSpan(8, 16), out int written) || written != 16)
                throw new ArgumentException("Source address must be an IPv6 address.", nameof(src));
            if (!dst.TryWriteBytes(buf.AsSpan(24, 16), out written) || written != 16)
                throw new ArgumentException("Destination address must be an IPv6 address.", nameof(dst));
            _data = new ByteArraySegment(buf);
        }

        internal IPv6Packet(ByteArraySegment segment)
        {
            // A segment of exactly 40 bytes is accepted as a header with no payload.
            if (segment.Length < 40)
                throw new ArgumentException($"Signal was received that is not a valid IPv6 packet. It was {segment.Length} bytes.", nameof(segment));
            _data = segment;
        }

        /// <summary>
        /// Byte 7 is shared with TimeToLive, so the two properties always agree.
        /// </summary>
        public byte HopLimit { get => _data.Bytes[_data.Offset + 7]; set { _data.Bytes[_data.Offset + 7] = value; _cachedBytes = null; } }
        public override byte TimeToLive { get => _data.Bytes[_data.Offset + 7]; set { _data.Bytes[_data.Offset + 7] = value; _cachedBytes = null; } }
        /// <summary>
        /// Byte 6 is shared with Protocol; ParsePayload uses this name to pick the child.
        /// </summary>
        public ProtocolType NextHeader  { get => (ProtocolType)_data.Bytes[_data.Offset + 6]; set { _data.Bytes[_data.Offset + 6] = (byte)value; _cachedBytes = null; } }
        public override ProtocolType Protocol { get => (ProtocolType)_data.Bytes[_data.Offset + 6]; set { _data.Bytes[_data.Offset + 6] = (byte)value; _cachedBytes = null; } }
        public override NetAddress SourceAddress
        {
            get => NetAddress.FromIpV6Bytes(_data.Bytes.AsSpan(_data.Offset + 8, 16));
            set
            {
                // The cache is cleared only after a successful 16-byte write.
                if (!value.TryWriteBytes(_data.Bytes.AsSpan(_data.Offset + 8, 16), out int w) || w != 16)
                    throw new ArgumentException("Source address must be an IPv6 address.", nameof(value));
                _cachedBytes = null;
            }
        }
        public override NetAddress DestinationAddress
        {
            get => NetAddress.FromIpV6Bytes(_data.Bytes.AsSpan(_data.Offset + 24, 16));
            set
            {
                if (!value.TryWriteBytes(_data.Bytes.AsSpan(_data.Offset + 24, 16), out int w) || w != 16)
                    throw new ArgumentException("Destination address must be an IPv6 address.", nameof(value));
                _cachedBytes = null;
            }
        }
        /// <summary>
        /// Live views of the buffer that follow any later address assignment.
        /// </summary>
        public override ReadOnlySpan<byte> SourceAddressBytes      => _data.Bytes.AsSpan(_data.Offset + 8, 16);
        public override ReadOnlySpan<byte> DestinationAddressBytes => _data.Bytes.AsSpan(_data.Offset + 24, 16);

        protected override Packet? ParsePayload()
        {
            // A header-only packet has no child, and that null is cached by PayloadPacket.
            if (_data.Length <= 40)
                return null;
            var sub = _data.Slice(40, _data.Length - 40);
            // Any value other than TCP, UDP or ICMPv6 yields null, so the payload is then
            // available only as raw bytes.
            return NextHeader switch
            {
                ProtocolType.Tcp    => new TcpPacket(sub),
                ProtocolType.Udp    => new UdpPacket(sub),
                ProtocolType.IcmpV6 => new IcmpV6Packet(sub),
                _                   => null
            };
        }

        protected override byte[]? GetPayloadSlice()
        {
            if (_payloadSlice != null) return _payloadSlice;
            if (_data.Length <= 40) return null;
            // Range indexing copies bytes 40 through the end of the segment into a new array.
            return _payloadSlice = _data.Bytes[(_data.Offset + 40)..(_data.Offset + _data.Length)];
        }

        public override byte[] Bytes
        {
            get
            {
                if (_cachedBytes != null) return _cachedBytes;
                // The fast path returns the stored packet, keeping the payload length field it was
                // received with.
                if (_payloadDataOverride == null && !_payloadPacketOverridden && _data.Length > 40)
                    return _cachedBytes = _data.Bytes[_data.Offset..(_data.Offset + _data.Length)];
                var pay     = _payloadDataOverride ?? PayloadPacket?.Bytes ?? [];
                // The payload length field is 16 bits wide, so a payload over 65535 bytes cannot
                // be represented and throws.
                if (pay.Length > ushort.MaxValue)
                    throw new InvalidOperationException($"Computed IPv6 payloadLength value is invalid for checksum update. payloadLength='{pay.Length}'");
                var payload = new byte[40 + pay.Length];
                _data.Bytes.AsSpan(_data.Offset, 40).CopyTo(payload);
                // Written only into the output copy: an 8-byte payload gives bytes 0x00, 0x08 at
                // offsets 4 and 5, while the buffer keeps its old value.
                BinaryPrimitives.WriteUInt16BigEndian(payload.AsSpan(4), (ushort)pay.Length);
                pay.CopyTo(payload, 40);
                return _cachedBytes = payload;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override string ToString()
        {
            return $"[IpV6Packet: Src:{SourceAddress} Dst:{DestinationAddress} NextHeader:{NextHeader}]";
        }
    }
}
