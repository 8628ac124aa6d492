/*
 * Models an IPv4 packet on top of a byte segment, and takes its header length from the low four
 * bits of byte 0 multiplied by 4. Header length is computed again in UpdateIPChecksum,
 * ParsePayload, GetPayloadSlice and Bytes, and each of them throws when it comes out below 20.
 * Field setters change the buffer in place and clear _cachedBytes, but they do not touch total
 * length or checksum; only UpdateIPChecksum rewrites those two, based on the current payload.
 * Bytes copies the header as it stands, so UpdateIPChecksum has to run before Bytes for those
 * fields to match a changed payload.
 */
using System;
using System.Buffers.Binary;
using System.Runtime.CompilerServices;
using Miletra.IpTools;

namespace Miletra.Packet.Crafting
{
    /// <summary>
    /// IPv4 packet.
    /// </summary>
    public sealed class IPv4Packet : IPPacket
    {
        /// <summary>
        /// Copy of the bytes after the header, filled by the first GetPayloadSlice call and never
        /// cleared.
        /// </summary>
        private byte[]? _payloadSlice;

        /// <summary>
        /// Only version, header length and the two addresses are set; TTL, protocol, total length
        /// and checksum all stay zero until assigned or updated.
        /// </summary>
        public IPv4Packet(NetAddress src, NetAddress dst)
        {
            byte[] buf = new byte[20];
            buf[0] = 0x45; // version 4, IHL 5 (20 bytes, no options)
            // The address must write exactly 4 bytes; anything else, including a failed write,
            // throws.
            if (!src.TryWriteBytes(buf.AsSpan(12, 4), out int written) || written != 4)
                throw new ArgumentException("Source address must be an IPv4 address.", nameof(src));
            if (!dst.TryWriteBytes(buf.AsSpan(16, 4), out written) || written != 4)
                throw new ArgumentException("Destination address must be an IPv4 address.", nameof(dst));
            _data = new ByteArraySegment(buf);
        }

        /// <summary>
        /// Only the 20-byte minimum is checked here; the header-length nibble is checked later,
        /// when the header is used.
        /// </summary>
        internal IPv4Packet(ByteArraySegment segment)
        {
            if (segment.Length < 20)
                throw new ArgumentException($"Signal was received that is not a valid IPv4 packet. It was {segment.Length} bytes.", nameof(segment));
            _data = segment;
        }

        /// <summary>
        /// TTL is byte 8 and protocol is byte 9; changing either leaves the stored checksum stale
        /// until UpdateIPChecksum runs.
        /// </summary>
        public override byte TimeToLive      { get => _data.Bytes[_data.Offset + 8]; set { _data.Bytes[_data.Offset + 8] = value; _cachedBytes = null; } }
        public override ProtocolType Protocol { get => (ProtocolType)_data.Bytes[_data.Offset + 9]; set { _data.Bytes[_data.Offset + 9] = (byte)value; _cachedBytes = null; } }
        public override NetAddress SourceAddress
        {
            get => NetAddress.FromIpV4Bytes(_data.Bytes.AsSpan(_data.Offset + 12, 4));
            set
            {
                // The cache is cleared only after a successful 4-byte write; a failing value
                // throws before that.
                if (!value.TryWriteBytes(_data.Bytes.AsSpan(_data.Offset + 12, 4), out int w) || w != 4)
                    throw new ArgumentException("Source address must be an IPv4 address.", nameof(value));
                _cachedBytes = null;
            }
        }
        public override NetAddress DestinationAddress
        {
            get => NetAddress.FromIpV4Bytes(_data.Bytes.AsSpan(_data.Offset + 16, 4));
            set
            {
                if (!value.TryWriteBytes(_data.Bytes.AsSpan(_data.Offset + 16, 4), out int w) || w != 4)
                    throw new ArgumentException("Destination address must be an IPv4 address.", nameof(value));
                _cachedBytes = null;
            }
        }
        /// <summary>
        /// These spans are views of the live buffer, so a later address assignment changes what
        /// they show.
        /// </summary>
        public override ReadOnlySpan<byte> SourceAddressBytes      => _data.Bytes.AsSpan(_data.Offset + 12, 4);
        public override ReadOnlySpan<byte> DestinationAddressBytes => _data.Bytes.AsSpan(_data.Offset + 16, 4);

        public void UpdateIPChecksum()
        {
            // For example, a first byte of 0x45 gives 5 * 4 = 20 and 0x46 gives 24, so any options
            // are included in the header.
            int headerLength = (_data.Bytes[_data.Offset] & 0x0F) * 4;
            if (headerLength < 20)
                throw new InvalidOperationException($"Computed IPv4 headerLength is invalid for checksum update. headerLength='{headerLength}'");
            if (headerLength > _data.Length)
                throw new InvalidOperationException($"IPv4 headerLength '{headerLength}' exceeds packet length '{_data.Length}'");

            var header = _data.Bytes.AsSpan(_data.Offset, headerLength);
            // The payload length comes from the override first, then PayloadData, which may slice
            // stored bytes or serialize the child; a 20-byte header with an 8-byte payload gives
            // 28.
            int totalLength = headerLength + (_payloadDataOverride?.Length ?? PayloadData?.Length ?? 0);
            if (totalLength > ushort.MaxValue)
                throw new InvalidOperationException($"Computed IPv4 totalLength value is invalid for checksum update. totalLength='{totalLength}'");
            BinaryPrimitives.WriteUInt16BigEndian(header[2..], (ushort)totalLength);
            // The checksum field is zeroed so its old value does not enter the sum.
            header[10] = 0;
            header[11] = 0;
            uint sum = 0;
            // Sums 16-bit big-endian words; header length is always a multiple of 4, so the words
            // never run past the header.
            for (int i = 0; i < headerLength; i += 2)
                sum += BinaryPrimitives.ReadUInt16BigEndian(header[i..]);
            // Folds carries back in, for example 0x23456 becomes 0x3456 + 0x2 = 0x3458.
            while (sum >> 16 != 0)
                sum = (sum & 0xFFFF) + (sum >> 16);
            BinaryPrimitives.WriteUInt16BigEndian(header[10..], (ushort)~sum);
            _cachedBytes = null;
        }

        protected override Packet? ParsePayload()
        {
            // An invalid nibble throws here rather than giving a null payload.
            int headerLength = (_data.Bytes[_data.Offset] & 0x0F) * 4;
            if (headerLength < 20)
                throw new InvalidOperationException($"Computed IPv4 headerLength is invalid. headerLength='{headerLength}'");
            if (_data.Length <= headerLength)
                return null;

            var sub = _data.Slice(headerLength, _data.Length - headerLength);
            // Only TCP, UDP and ICMP get a child packet; any other protocol yields null.
            return Protocol switch
            {
                ProtocolType.Tcp  => new TcpPacket(sub),
                ProtocolType.Udp  => new UdpPacket(sub),
                ProtocolType.Icmp => new IcmpV4Packet(sub),
                _                 => null
            };
        }

        protected override byte[]? GetPayloadSlice()
        {
            if (_payloadSlice != null) return _payloadSlice;
            int headerLength = (_data.Bytes[_data.Offset] & 0x0F) * 4;
            if (headerLength < 20)
                throw new InvalidOperationException($"Computed IPv4 headerLength is invalid. headerLength='{headerLength}'");
            if (_data.Length <= headerLength)
                return null;
            // The slice starts after any options, because it uses the computed header length
            // rather than a fixed 20.
            return _payloadSlice = _data.Bytes[(_data.Offset + headerLength)..(_data.Offset + _data.Length)];
        }

        public override byte[] Bytes
        {
            get
            {
                if (_cachedBytes != null) return _cachedBytes;

                int headerLength = (_data.Bytes[_data.Offset] & 0x0F) * 4;
                if (headerLength < 20)
                    throw new InvalidOperationException($"Computed IPv4 headerLength is invalid. headerLength='{headerLength}'");
                // The fast path copies the stored packet unchanged, including whatever total
                // length and checksum it already held.
                if (_payloadDataOverride == null && !_payloadPacketOverridden && _data.Length > headerLength)
                    return _cachedBytes = _data.Bytes[_data.Offset..(_data.Offset + _data.Length)];

                var pay     = _payloadDataOverride ?? PayloadPacket?.Bytes ?? [];
                var payload = new byte[headerLength + pay.Length];
                // The header is copied with its options and current field values; total length and
                // checksum are not recomputed here.
                _data.Bytes.AsSpan(_data.Offset, headerLength).CopyTo(payload);
                pay.CopyTo(payload, headerLength);
                return _cachedBytes = payload;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override string ToString()
        {
            return $"[IpV4Packet: Src:{SourceAddress} Dst:{DestinationAddress} Protocol:{Protocol}]";
        }
    }
}
