using System;
using Miletra.IpTools;

namespace Miletra.Packet.Crafting
{
    /// <summary>
    /// Base class for IPv4 and IPv6 packets. Abstractifies address and protocol
    /// properties so that callers can write version-agnostic code without pattern
    /// matching on the concrete type.
    /// </summary>
    public abstract class IPPacket : Packet
    {
        /// <summary>
        /// Each setter clears the cached wire bytes, so a following Bytes read reflects the change.
        /// </summary>
        public abstract NetAddress SourceAddress { get; set; }
        public abstract NetAddress DestinationAddress { get; set; }
        public abstract ReadOnlySpan<byte> SourceAddressBytes { get; }
        public abstract ReadOnlySpan<byte> DestinationAddressBytes { get; }
        public abstract ProtocolType Protocol { get; set; }
        public abstract byte TimeToLive { get; set; }
    }
}
