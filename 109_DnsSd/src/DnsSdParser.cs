/*
 * Filters raw captured frames down to mDNS responses by unwrapping the Ethernet, IP and UDP layers
 * in turn. The IP destination must be an mDNS multicast address, either UDP port must be 5353, and
 * the DNS header's response bit must be set. On success the IP source address and UDP source port
 * become the endpoint, together with a copy of the UDP payload. An exception from the packet
 * layers is logged at debug level and reported as an invalid packet.
 */
using System;
using System.Buffers;
#pragma warning disable 1591
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Runtime.CompilerServices;
using Miletra.Heijden.Dns;

using Miletra.Logging.LogSections;
using Miletra.Packet;
using Miletra.Protocols.DnsSd;
using Microsoft.Extensions.Logging;

internal sealed class DnsSdParser(ILogger<DnsSd> logger) : IDnsSdParser
{
    public bool TryParse(byte[] bytes, [NotNullWhen(true)] out Response? response, out DnsSdParseResult parseResult)
    {
        response = null;
        // This default means every early return that sets no result of its own reports
        // InvalidPacket.
        parseResult = DnsSdParseResult.InvalidPacket;

        try
        {
            // Packet structure: ETH+IP+UDP+DATA
            EthPacket ethPacket = new(new PacketBytes(bytes));
            if (!ethPacket.IsValid)
            {
                return false;
            }

            if (!ethPacket.TryGetIp(out IpPacket ipPacket) || !ipPacket.IsValid)
            {
                return false;
            }

            byte[] ipByteArray = ipPacket.DstIp.Bytes.ToArray();
            IPAddress ipDst = new(ipByteArray);
            // Replies to any other destination, such as a unicast address, are rejected here with
            // InvalidPacket rather than NotDnsSd.
            if (!ipDst.Equals(DnsSdClient.MdnsIPv4Address) && !ipDst.Equals(DnsSdClient.MdnsIPv6Address))
            {
                return false;
            }

            if (!ipPacket.TryGetUdp(out UdpPacket udpPacket) || !udpPacket.IsValid)
            {
                return false;
            }

            // Decode Ports
            if (udpPacket.SrcPort != 5353 && udpPacket.DstPort != 5353)
            {
                parseResult = DnsSdParseResult.NotDnsSd;
                return false;
            }

            PacketBytes dnsData = udpPacket.Payload;
            // The flags byte sits at index 2, so a payload shorter than three bytes cannot be
            // checked.
            if (dnsData.Length < 3)
                //Avoid parsing malformed DNS packets that would throw exception in the DNS resource parser
            {
                parseResult = DnsSdParseResult.InvalidPacket;
                return false;
            }

            // Decode the first 3 bytes flags (we don't care about the next ones)
            int? flags = dnsData[2] & 128; // If bit 1 != 0 then the message is a response.

            // Masking with 128 keeps only the top bit of byte 2: 0x84 gives 128 and is a response,
            // while 0x04 gives 0 and is a query.
            if (flags == 0)
            {
                parseResult = DnsSdParseResult.NotDnsSdResponse;
                return false;
            }

            byte[] ipSrcByteArray = ipPacket.SrcIp.Bytes.ToArray();
            IPEndPoint endPoint = new(new IPAddress(ipSrcByteArray), udpPacket.SrcPort);
            byte[] dnsDataArray = udpPacket.Payload.ToArray();
            response = new Response(endPoint, dnsDataArray);
            parseResult = DnsSdParseResult.Success;
            return true;
        }
        catch (Exception e)
        {
            logger.LogDebug(e, "Failed to parse DNS packet.");
            parseResult = DnsSdParseResult.InvalidPacket;
            return false;
        }
    }
}
