using System.Buffers.Binary;


namespace Miletra.Packet.Crafting
{
    /// <summary>
    /// A fundamental packet class. Has a wire representation, a pointer to the parent/datalink protocol
    /// and a pointer to the payload.
    /// </summary>
    public abstract class Packet
    {
        /// <summary>
        /// The byte arrays representing the packet
        /// </summary>
        protected ByteArraySegment _data;

        /// <summary>
        /// If this is not null it contains the payload to be sent, won't use a stored packet
        /// and won't walk through the packet chain to get the payload (should the 'parser' find a packet of a correct type).
        /// </summary>
        protected byte[]? _payloadDataOverride;

        /// <summary>
        /// If this is not null it contains the packet bytes created by this packet
        /// </summary>
        protected byte[]? _cachedBytes;

        /// <summary>
        /// True if the payload packet has been explicitly overridden via <see cref="PayloadPacket"/> setter;
        /// suppresses the direct-slice fast-path in <see cref="Bytes"/>.
        /// </summary>
        protected bool _payloadPacketOverridden;

        /// <summary>
        /// The parser will look at the data to see if it can be parsed into a proper type of packet (if possible).
        /// Use this to override the payload with the parsed packet allowing to change the content of the child packets.
        /// </summary>
        private Packet? _payloadPacket;

        /// <summary>
        /// Backing flag for <see cref="_payloadPacket"/>: distinguishes "not yet parsed" from "parsed and null".
        /// </summary>
        private bool _payloadPacketParsed;

        /// <returns>The packet containing this packets payload (if any).</returns>
        public Packet? PayloadPacket
        {
            get
            {
                // Parsing is lazy and happens once; a null result is remembered through the flag,
                // so it is not parsed again.
                if (!_payloadPacketParsed)
                {
                    _payloadPacket       = ParsePayload();
                    _payloadPacketParsed = true;
                }
                return _payloadPacket;
            }
            set
            {
                // Assigning null here also counts as an override, so Bytes will then send only the
                // header.
                _payloadPacket              = value;
                _payloadPacketParsed         = true;
                _payloadPacketOverridden    = true;
                // Only this packet's cache is cleared; parent packets that already cached their
                // bytes keep the old ones until they are invalidated.
                _cachedBytes                = null; // invalidate cache
            }
        }

        public bool HasPayloadPacket =>
            PayloadPacket != null;

        public bool HasPayloadData
        {
            get
            {
                // An empty array counts as no payload, just like null.
                var p = PayloadData;
                return p != null && p.Length > 0;
            }
        }

        protected virtual Packet? ParsePayload()
        {
            return null;
        }

        /// <summary>
        /// Get or set the payload for packets that is referenced by this
        /// packets. Overrides the parsing where possible.
        /// When setting a payload, the contents will be used when creating the
        /// wire representation instead of the packets in the parser/link.
        /// This means that if you change this value you'll basically be
        /// breaking the chain meaning that any subsequent parsers won't actually
        /// do whatever they could have done before parsing the packet with a parser
        /// just because they found packet of a type that they should be able to parse.
        /// </summary>
        public virtual byte[]? PayloadData
        {
            get
            {
                // Order of precedence: the override first, then the raw slice, then the bytes of
                // the child packet.
                var ov = _payloadDataOverride;
                if (ov == null)
                {
                    ov = GetPayloadSlice();
                    if (ov == null)
                    {
                        var pp = PayloadPacket;
                        if (pp == null)
                            return null;
                        ov = pp.Bytes;
                    }
                }
                return ov;
            }
            set
            {
                // Setting null removes the override, and the payload again comes from the parsed
                // data.
                _payloadDataOverride = value;
                _cachedBytes         = null; // invalidate the cache since the payload has been changed
            }
        }

        /// <summary>
        /// Returns the payload bytes sliced out of the packet data if possible.
        /// Subclasses that can return such a slice (like EthernetPacket) should
        /// override this instead of the full PayloadData.
        /// </summary>
        protected virtual byte[]? GetPayloadSlice()
        {
            return null;
        }

        /// <summary>
        /// Implementations cache the result; every mutating member must clear _cachedBytes, or
        /// stale bytes are returned.
        /// </summary>
        abstract public byte[] Bytes { get; }

        /// <summary>
        /// Attempts to return the specified PacketType for this Packet. If this Packet is not of the PacketType specified
        /// the child packets PayloadPacket(s) are searched for the first occurrence of the PacketType.
        /// </summary>
        /// <typeparam name="T">The type of packet to find</typeparam>
        /// <returns>The found packet or null</returns>
        public T? Extract<T>() where T : Packet
        {
            // The search is depth-first down the single payload chain; it parses lazily and stops
            // at the first match.
            if (this is T direct) return direct;
            var pp = PayloadPacket;
            return pp == null ? null : pp.Extract<T>();
        }

        /// <summary>
        /// Construct a Packet from an array of bytes based on the specified LinkLayer type
        /// </summary>
        /// <param name="linkLayer">
        /// The data-link layer of the underlying packet buffer
        /// </param>
        /// <param name="data">
        /// The data-link packet as a byte array
        /// </param>
        public static Packet? ParsePacket(LinkLayers linkLayer, byte[]? data)
        {
            // Null and empty input return null instead of throwing; a short Ethernet frame still
            // throws ArgumentException.
            if (data == null || data.Length == 0)
                return null;

            Packet? pack = linkLayer switch
            {
                LinkLayers.Ethernet => new EthernetPacket(new ByteArraySegment(data)),
                LinkLayers.Raw      => ParseRawPacket(data),
                _                   => null
            };

            return pack;
        }

        /// <summary>IP version nibble is in the top 4 bits of the first byte (4 for IPv4, 6 for IPv6).</summary>
        private static Packet? ParseRawPacket(byte[] data)
        {
            // An unknown version nibble returns null; a short IPv4 or IPv6 buffer throws from its
            // constructor.
            return (data[0] >> 4) switch
            {
                4 => new IPv4Packet(new ByteArraySegment(data)),
                6 => new IPv6Packet(new ByteArraySegment(data)),
                _ => null
            };
        }
    }
}
