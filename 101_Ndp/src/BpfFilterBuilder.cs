using System;
using System.Collections.Generic;
using System.Net;

using Miletra.Networking.RawSocket.BPF;

/// <summary>
/// IPv6 packet filter utility methods.
/// </summary>
internal static class BpfFilterBuilder
{
    /// <summary>
    /// Prepares a BPF program to filter ICMPv6 neighbor advertisements from a single source IP address.
    /// </summary>
    /// <param name="ipSender">The source IPv6 address to filter packets from.</param>
    /// <returns>
    /// A list of BPF instructions forming the complete BPF program.
    /// </returns>
    public static List<BpfInstruction> BuildIpv6Filter(IPAddress ipSender)
    {
        ArgumentNullException.ThrowIfNull(ipSender, nameof(ipSender));
        if (ipSender.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6)
        {
            throw new ArgumentException("IPv6 required.", nameof(ipSender));
        }

        // Exactly 16 bytes, which the IPv6 check above guarantees is enough for the write to
        // succeed.
        Span<byte> buffer = stackalloc byte[16];       
        ipSender.TryWriteBytes(buffer, out var _);

        // Groups bytes big-endian to match BPF word loads, e.g. bytes 20 01 0d b8 give 0x20010DB8.
        var first_be = (uint)(buffer[0] << 24 | buffer[1] << 16 | buffer[2] << 8 | buffer[3]);
        var second_be = (uint)(buffer[4] << 24 | buffer[5] << 16 | buffer[6] << 8 | buffer[7]);
        var third_be = (uint)(buffer[8] << 24 | buffer[9] << 16 | buffer[10] << 8 | buffer[11]);
        var fourth_be = (uint)(buffer[12] << 24 | buffer[13] << 16 | buffer[14] << 8 | buffer[15]);

        // Jump offsets count instructions to skip; each Jf lands on the reject return, so adding
        // or removing an instruction requires recomputing every offset.
        return
        [
            // Put byte 6 of header in A - base(Ether=14) + (6: Next_Header) = 20
            new() { Code = BpfOpcode.LD | BpfOpcode.B | BpfOpcode.ABS, Jt = 0, Jf = 0, K = 20 },

            // Is frame ICMPv6? - 0x3a
            new() { Code = BpfOpcode.JMP | BpfOpcode.JEQ | BpfOpcode.K, Jt = 0, Jf = 10, K = 58 },

            // Put ICMPv6 type in A - base(Ether=14) + 40 = 54
            new() { Code = BpfOpcode.LD | BpfOpcode.B | BpfOpcode.ABS, Jt = 0, Jf = 0, K = 54 },
            // Is it a neighbor advertisement? - 136
            new() { Code = BpfOpcode.JMP | BpfOpcode.JEQ | BpfOpcode.K, Jt = 0, Jf = 8, K = 136 },

            // Put byte 8-11 of header in A - base(Ether=14) + 8 = 22  
            new() { Code = BpfOpcode.LD | BpfOpcode.W | BpfOpcode.ABS, Jt = 0, Jf = 0, K = 22 },
            // Is the first part of address correct? 
            new() { Code = BpfOpcode.JMP | BpfOpcode.JEQ | BpfOpcode.K, Jt = 0, Jf = 6, K = first_be },

            // Put byte 12-15 of header in A - base(Ether=14) + 12 = 26  
            new() { Code = BpfOpcode.LD | BpfOpcode.W | BpfOpcode.ABS, Jt = 0, Jf = 0, K = 26 },
            // Is the second part of address correct? 
            new() { Code = BpfOpcode.JMP | BpfOpcode.JEQ | BpfOpcode.K, Jt = 0, Jf = 4, K = second_be },

            // Put byte 16-19 of header in A - base(Ether=14) + 16 = 30  
            new() { Code = BpfOpcode.LD | BpfOpcode.W | BpfOpcode.ABS, Jt = 0, Jf = 0, K = 30 },
            // Is the third part of address correct? 
            new() { Code = BpfOpcode.JMP | BpfOpcode.JEQ | BpfOpcode.K, Jt = 0, Jf = 2, K = third_be },

            // Put byte 20-23 of header in A - base(Ether=14) + 20 = 34  
            new() { Code = BpfOpcode.LD | BpfOpcode.W | BpfOpcode.ABS, Jt = 0, Jf = 0, K = 34 },
            // Is the fourth part of address correct? 
            new() { Code = BpfOpcode.JMP | BpfOpcode.JEQ | BpfOpcode.K, Jt = 1, Jf = 0, K = fourth_be },

            // If we didn't pass all the tests, reject 
            new() { Code = BpfOpcode.RET | BpfOpcode.K, Jt = 0, Jf = 0, K = 0 },
            // If we passed all the tests, ask for whole packet
            new() { Code = BpfOpcode.RET | BpfOpcode.K, Jt = 0, Jf = 0, K = uint.MaxValue },
        ];
    }
}
