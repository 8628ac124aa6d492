using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using Miletra.Logging.LogSections;
using Microsoft.Extensions.Logging;
using PacketDotNet;
using PacketDotNet.Utils;

internal sealed partial class NeighborSolicitationBuilder(ILogger<Ndp> logger) : IPacketBuilder
{
    public byte[] BuildPacket(PhysicalAddress localMacAddress, IPAddress localIpAddress, IPAddress lookupTarget)
    {
        logger.LogDebug("Send NDP request: {LocalIp} -> {RemoteIp}", localIpAddress, lookupTarget);

        // The Ethernet destination and the IPv6 destination both come from the target's last three
        // bytes, so the request reaches only the solicited-node group.
        var multicastEthernetAddress = GetSolicitedNodeMacAddress(lookupTarget);
        var multicastIpPacketShortAddress = GetSolicitedNodeAddress(lookupTarget);

        var icmpv6Packet = new IcmpV6Packet(new ByteArraySegment(CreateNeighborSolicitationBytes(localMacAddress, lookupTarget)))
        {
            Code = 0,
        };
        // PacketDotNet 1.4.8 reads the rest of an NS message lazily as an NDP packet that repeats the ICMPv6
        // header: the rest is read (as plain data) before the type is set.
        _ = icmpv6Packet.HasPayloadData;
        icmpv6Packet.Type = IcmpV6Type.NeighborSolicitation;

        var ipv6Packet = new IPv6Packet(localIpAddress, multicastIpPacketShortAddress)
        {
            // Message is only send to local link (switch) not to media
            HopLimit = 255,
            NextHeader = ProtocolType.IcmpV6,
            PayloadPacket = icmpv6Packet,
        };

        var ethernetPacket = new EthernetPacket(localMacAddress, multicastEthernetAddress, EthernetType.IPv6)
        {
            PayloadPacket = ipv6Packet,
        };

        // Calculate checksum
        icmpv6Packet.Checksum = CalculateChecksum(
            localIpAddress,
            multicastIpPacketShortAddress,
            icmpv6Packet.Bytes);

        var request = ethernetPacket.Bytes;
        // This edits the serialized frame after the checksum is set, so any later change to the
        // packet layout also moves this offset.
        ClearSourceLinkLayerAddress(request);

        return request;
    }

    private static void ClearSourceLinkLayerAddress(byte[] request)
    {
        // Offset 58 comes from a 14-byte Ethernet header, a 40-byte IPv6 header and 4 ICMPv6
        // bytes, which places it at the ICMPv6 reserved field.
        const int offset = 58;

        request[offset] = 0;
        request[offset + 1] = 0;
        request[offset + 2] = 0;
        request[offset + 3] = 0;
    }

    private static byte[] CreateNeighborSolicitationBytes(PhysicalAddress localMacAddress, IPAddress lookupTarget)
    {
        // The payload is 4 bytes of reserved, 16 bytes of target and 8 bytes of option (28 bytes),
        // padded to 32. Its first 4 bytes are overwritten by the ICMPv6 type, code and checksum.
        var payload = new byte[32];

        // Copy target address into bytes, max 16 bytes (will usually be a 16-byte IPv6 address)
        lookupTarget.TryWriteBytes(payload.AsSpan(8, 16), out _);

        // Add source link layer address option (Type 01 - length 01) https://tools.ietf.org/html/rfc4861#section-4.6
        payload[8 + 16] = 0x01;
        // The option length is counted in 8-octet units, so 1 covers type, length and the 6-byte
        // MAC.
        payload[8 + 16 + 1] = 0x01;
        Array.Copy(localMacAddress.GetAddressBytes(), 0, payload, 8 + 16 + 2, 6);

        return payload;
    }

    internal static PhysicalAddress GetSolicitedNodeMacAddress(IPAddress lookupTarget)
    {
        Span<byte> lookupTargetBytes = stackalloc byte[16];
        if (!lookupTarget.TryWriteBytes(lookupTargetBytes, out var length))
        {
            throw new InvalidDataException("Invalid lookup target");
        }

        // The MAC is 33:33 followed by the low 32 bits of ff02::1:ffXX:XXXX, so target
        // ...:4e21:c560 maps to 33:33:ff:21:c5:60.
        return new PhysicalAddress([0x33, 0x33, 0xff, lookupTargetBytes[^3], lookupTargetBytes[^2], lookupTargetBytes[^1]]);
    }

    /// <summary>
    /// Returns an adjusted version of the IP address that can be used when assembling the ethernet package.
    /// Example: fe80::e67f:5de3:4e21:c560 becomes ff02::1:ff21:c560
    /// </summary>
    internal static IPAddress GetSolicitedNodeAddress(IPAddress lookupTarget)
    {
        Span<byte> lookupTargetBytes = stackalloc byte[16];
        if (!lookupTarget.TryWriteBytes(lookupTargetBytes, out var length) || length != 16)
        {
            throw new InvalidDataException("Invalid lookup target");
        }

        // Dest: ff02::1:ffXX:XXXX/96 -- ff02::1:ff00:0000/96 (solicited-node multicast address : see section 2.7.1 of [ADDRARCH])
        // https://tools.ietf.org/html/rfc4861#section-4.3
        lookupTargetBytes[0x00] = 0xFF;
        lookupTargetBytes[0x01] = 0x02;
        lookupTargetBytes[0x02] = 0x00;
        lookupTargetBytes[0x03] = 0x00;
        lookupTargetBytes[0x04] = 0x00;
        lookupTargetBytes[0x05] = 0x00;
        lookupTargetBytes[0x06] = 0x00;
        lookupTargetBytes[0x07] = 0x00;
        lookupTargetBytes[0x08] = 0x00;
        lookupTargetBytes[0x09] = 0x00;
        lookupTargetBytes[0x0A] = 0x00;
        lookupTargetBytes[0x0B] = 0x01;
        // Bytes 13 to 15 keep the target's low 24 bits; every earlier byte is overwritten.
        lookupTargetBytes[0x0C] = 0xFF;

        return new IPAddress(lookupTargetBytes);
    }
}
