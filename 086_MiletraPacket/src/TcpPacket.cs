namespace Miletra.Packet
{
    using System;
    using System.Buffers.Binary;

    /// <summary>
    /// Represents a zero-allocation view over a raw TCP packet, exposing protocol
    /// constants and helpers for examining segment headers.
    /// </summary>
    /// <remarks>
    /// This struct holds no heap references - it wraps a span over the packet bytes and
    /// reads fields directly from that data. Create one directly from <see cref="PacketBytes"/>.
    /// </remarks>
    public readonly ref partial struct TcpPacket
    {
        /// <summary>The emtbedded packet bytes.</summary>
        private readonly PacketBytes bytes;

        /// <summary>
        /// Initializes a new <see cref="TcpPacket"/> over the given packet data.
        /// </summary>
        /// <param name="data">The full packet bytes (from Ethernet upward).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public TcpPacket(PacketBytes data)
        {
            this.bytes = data;
        }

        /// <summary>SpanParser instances.</summary>
        private static class TcpParsers
        {
            /// <summary>
            /// Fields with no initializer shown, so they keep the default null value unless
            /// assigned.
            /// </summary>
            public static PacketBytes.SpanParser<ushort> UShortParser;
            public static PacketBytes.SpanParser<uint> UIntParser;
        }

        /// <summary>Gets a value indicating whether this TCP segment
        /// is valid and not empty.</summary>
        public bool IsValid => !this.bytes.IsEmpty
                    && this.HeaderLength > 0
                    && this.bytes.HasMinimumLength(this.HeaderLength);

        /// <summary>Gets a value indicating whether this is a
        /// TCP synchronize packet.</summary>
        public bool IsSynchronize => (this.bytes[13] & 0b00000010) != 0;

        /// <summary>Gets a value indicating whether this is a final
        /// TCP handshake FIN packet.</summary>
        public bool IsFinished => (this.bytes[13] & 0b00000001) != 0;

        /// <summary>Gets the sequence number that should be expected next
        /// to continue the TCP stream based on this packet's valuees.</summary>
        public uint NextSequenceNumber
            => this.SequenceNumber
                + (uint)this.Payload.Length
                + (uint)(this.IsSynchronize ? 1 : 0)
                + (uint)(this.IsFinished ? 1 : 0);

        /// <summary>Gets the length of this TCP segment's header,
        /// including optional options.</summary>
        public int HeaderLength => (this.bytes[12].AsZeroIfNull() >> 4) * 4;

        /// <summary>Gets the payload of this TCP segment.</summary>
        public PacketBytes Payload
            => this.bytes[Range.StartAt(this.HeaderLength)];
    }
}
