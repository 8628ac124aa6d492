namespace Miletra.Packet
{
    using System;
    using System.Buffers.Binary;

    /// <summary>
    /// Represents a zero-allocation view over a raw UDP packet, exposing protocol
    /// constants and helpers for examining datagram headers.
    /// </summary>
    /// <remarks>
    /// This struct holds no heap references - it wraps a span over the packet bytes and
    /// reads fields directly from that data. Create one directly from <see cref="PacketBytes"/>.
    /// </remarks>
    public readonly ref partial struct UdpPacket
    {
        /// <summary>The emtbedded packet bytes.</summary>
        private readonly PacketBytes bytes;

        /// <summary>
        /// Initializes a new <see cref="UdpPacket"/> over the given packet data.
        /// </summary>
        /// <param name="data">The full packet bytes (from Ethernet upward).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public UdpPacket(PacketBytes data)
        {
            this.bytes = data;
        }

        /// <summary>SpanParser instances.</summary>
        private static class UdpParsers
        {
            public static PacketBytes.SpanParser<ushort> UShortParser;
        }

        /// <summary>Gets a value indicating whether this UDP packet
        /// is valid and not empty.</summary>
        public bool IsValid => !this.bytes.IsEmpty
                    && this.HeaderLength > 0
                    && this.bytes.HasMinimumLength(this.HeaderLength);

        /// <summary>Gets the fixed length of all UDP packet headers.</summary>
        public int HeaderLength => this.bytes.IsShorterThan(8) ? 0 : 8;

        /// <summary>Gets the payload of this UDP datagram.</summary>
        public PacketBytes Payload => this.bytes[Range.StartAt(this.HeaderLength)];
    }
}
