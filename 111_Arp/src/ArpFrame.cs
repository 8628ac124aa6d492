using System.Buffers.Binary;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.NetworkInformation;

/// <summary>
/// Ethernet plus ARP layout for IPv4: 14-byte header, then 28 bytes of ARP, 42 in all.
/// </summary>
internal static class ArpFrame
{
    /// <summary>
    /// Creates an ARP request byte array for a given target IP address using the specified network interface MAC and IP address.
    /// </summary>
    /// <param name="sourceMac">The Mac address of the network interface.</param>
    /// <param name="sourceIp">The IP address of the network interface.</param>
    /// <param name="targetIp">The target IP address.</param>
    /// <returns>A byte array representing the ARP request. </returns>
    public static byte[] BuildArpRequestFrame(PhysicalAddress sourceMac, IPAddress sourceIp, IPAddress targetIp)
    {
        // Assumes a 6-byte MAC; a longer address overruns its slot and CopyTo throws.
        var macBytes = sourceMac.GetAddressBytes();

        var packet = new byte[42]; // 14 bytes for Ethernet header + 28 bytes for ARP packet

        var offset = 0;

        // Ethernet Header
        for (var i = 0; i < 6; i++)
            packet[offset++] = 0xFF;  // Broadcast MAC (6 bytes)

        macBytes.CopyTo(packet, offset);  // Our MAC
        offset += 6;

        BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(offset, 2), 0x0806);  // EtherType: ARP
        offset += 2;
        
        // ARP Header
        packet[offset++] = 0x00; packet[offset++] = 0x01;  // Hardware Type: Ethernet
        packet[offset++] = 0x08; packet[offset++] = 0x00;  // Protocol Type: IPv4
        packet[offset++] = 0x06;  // Hardware Size
        packet[offset++] = 0x04;  // Protocol Size

        BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(offset, 2), 0x0001);  // Opcode: Request
        offset += 2;

        macBytes.CopyTo(packet, offset); // Sender MAC
        offset += 6;

        // Sender and target IP must be IPv4; 16-byte IPv6 bytes would not fit the 4-byte fields.
        sourceIp.GetAddressBytes().CopyTo(packet, offset);  // Sender IP
        offset += 4;

        // Target MAC: 00:00:00:00:00:00 (unknown)
        for (var i = 0; i < 6; i++)
            packet[offset++] = 0x00;

        targetIp.GetAddressBytes().CopyTo(packet, offset);  // Target IP

        return packet;
    }
    
    /// <summary>
    /// Offsets assume an untagged Ethernet frame: EtherType at 12, opcode at 20, sender MAC at 22,
    /// sender IP at 28. Frames shorter than 42 bytes are rejected before any slice.
    /// </summary>
    public static bool TryParseArpReply(ReadOnlySpan<byte> response, IPAddress targetIp, [NotNullWhen(true)] out PhysicalAddress? macAddress)
    {
        macAddress = null;
        
        if (response.Length < 42) 
            return false;

        // Check EtherType = 0x0806 (ARP) at offset 12-13
        if (BinaryPrimitives.ReadUInt16BigEndian(response.Slice(12, 2)) != 0x0806)
            return false;

        // Check ARP Opcode = 0x0002 (Reply) at offset 20-21
        if (BinaryPrimitives.ReadUInt16BigEndian(response.Slice(20, 2)) != 0x0002)
            return false;

        // Check if response is from our target IP at offset 28-31
        var senderIp = new IPAddress(response.Slice(28, 4));
        // Matching on the sender IP makes the sender MAC at offset 22 the target's address.
        if (!senderIp.Equals(targetIp))
            return false;

        // Extract target's MAC address from ARP reply (offset 22-27)
        macAddress = new PhysicalAddress(response.Slice(22, 6).ToArray());
        return true;
    }
}
