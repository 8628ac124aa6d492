/*
 * Builds or wraps a 28-byte ARP header for Ethernet and IPv4, and serializes it with an optional
 * payload. The public constructor fills a new buffer field by field in network byte order. The
 * internal one adopts an existing segment. The property getters read the same fixed offsets
 * relative to the segment's Offset.
 */
using System;
using System.Buffers.Binary;
using System.Diagnostics.CodeAnalysis;

namespace Miletra.Packet.Crafting {

	public sealed class ArpPacket : Packet {
		public ArpPacket (ArpOperation operation, Miletra.MacTools.MacAddress targetHardwareAddress, Miletra.IpTools.NetAddress targetProtocolAddress, Miletra.MacTools.MacAddress senderHardwareAddress, Miletra.IpTools.NetAddress senderProtocolAddress) {
			_data = new ByteArraySegment (new byte [28]);
			int count;
			Span <byte> span = _data.Bytes.AsSpan ();
			// Hardware type 1 and protocol type 0x0800, with address lengths 6 and 4, fix the
			// layout: sender MAC at 8, sender IP at 14, target MAC at 18 and target IP at 24.
			BinaryPrimitives.WriteUInt16BigEndian (span [..2], 1);
			BinaryPrimitives.WriteUInt16BigEndian (span [2..], 0x0800);
			span [4] = 6; span [5] = 4;
			BinaryPrimitives.WriteUInt16BigEndian (span [6..], (ushort) operation);
			senderHardwareAddress.CopyTo (span [8..14]);
			// Throws unless the address fills exactly the four bytes of its slot, so any address
			// whose byte form isn't four bytes long is rejected.
			if (!senderProtocolAddress.TryWriteBytes (span [14..18], out count) || count != 4)
				throw new ArgumentException (StringResolver.GetString (940440682), StringResolver.GetString (940440663));
			targetHardwareAddress.CopyTo (span [18..24]);
			if (!targetProtocolAddress.TryWriteBytes (span [24..28], out count) || count != 4)
				throw new ArgumentException (StringResolver.GetString (940440618), StringResolver.GetString (940440599));
		}

		internal ArpPacket (ByteArraySegment data) {
			// Only the minimum length is checked. Bytes past 28 are kept and treated by Bytes as
			// part of the packet.
			if (data.Length < 28)
				throw new ArgumentException ($"{StringResolver.GetString (940440810)}{data.Length}{StringResolver.GetString (940440792)}", StringResolver.GetString (940440784));
			_data = data;
		}
		/// <summary>
		/// Offsets are added to _data.Offset because _data.Bytes is the whole backing array, not
		/// just this packet's range.
		/// </summary>
		public ArpOperation Operation => (ArpOperation) BinaryPrimitives.ReadUInt16BigEndian (_data.Bytes.AsSpan (_data.Offset + 6, 2));
		public Miletra.MacTools.MacAddress SenderHardwareAddress => new Miletra.MacTools.MacAddress (_data.Bytes.AsSpan (_data.Offset + 8, 6));
		public Miletra.IpTools.NetAddress SenderProtocolAddress => Miletra.IpTools.NetAddress.FromIpV4Bytes (_data.Bytes.AsSpan (_data.Offset + 14, 4));
		public Miletra.MacTools.MacAddress TargetHardwareAddress => new Miletra.MacTools.MacAddress (_data.Bytes.AsSpan (_data.Offset + 18, 6));
		public Miletra.IpTools.NetAddress TargetProtocolAddress => Miletra.IpTools.NetAddress.FromIpV4Bytes (_data.Bytes.AsSpan (_data.Offset + 24, 4));
		public override byte [] Bytes {
			get {
				// Once built, the array is returned on later reads without being rebuilt.
				if (_cachedBytes != null)
					return _cachedBytes;
				// With no payload override and extra bytes already behind the header, the segment
				// is copied as is. An array range allocates a new array.
				if (_payloadDataOverride == null && !_payloadPacketOverridden && _data.Length > 28)
					return _cachedBytes = _data.Bytes [_data.Offset..(_data.Offset + _data.Length)];
				// Otherwise the header is joined to the override, the payload packet's bytes, or
				// nothing. For example, a 28-byte header with a 10-byte payload gives 38 bytes.
				byte [] payload = _payloadDataOverride ?? PayloadPacket?.Bytes ?? Array.Empty <byte> ();
				byte [] bytes = new byte [28 + payload.Length];
				_data.Bytes.AsSpan (_data.Offset, 28).CopyTo (bytes);
				payload.CopyTo (bytes, 28);
				return _cachedBytes = bytes;
			}
		}
		[ExcludeFromCodeCoverage]
		public override string ToString ()
			=> $"{StringResolver.GetString (940440743)}{Operation}{StringResolver.GetString (940440755)}{SenderProtocolAddress}{StringResolver.GetString (940440707)}{TargetProtocolAddress}{StringResolver.GetString (940440723)}";
	}
}
