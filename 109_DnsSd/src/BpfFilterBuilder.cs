using System;
using System.Collections.Generic;
using System.Net.Sockets;

using Miletra.Networking.RawSocket.BPF;

/// <summary>
/// Builds classic BPF programs that keep only UDP frames on a given port. Offsets assume an
/// untagged Ethernet II header of 14 bytes.
/// </summary>
internal static class BpfFilterBuilder
{
    public static List<BpfInstruction> CreateFilter(AddressFamily socketFamily, int port)
    {
        // The port must be 1..65535 because it is compared with a 16-bit UDP port field.
        ArgumentOutOfRangeException.ThrowIfNegativeOrZero(port);
        ArgumentOutOfRangeException.ThrowIfGreaterThan(port, 65535);

        List<BpfInstruction> instructions = socketFamily switch
        {
            AddressFamily.InterNetwork => BpfIPv4(port),
            AddressFamily.InterNetworkV6 => BpfIPv6(port),
            _ => throw new ArgumentOutOfRangeException(paramName: nameof(socketFamily), actualValue: socketFamily, message: "Can only filter on IPv4 or IPv6 address families."),
        };

        return instructions;
    }

    /// <summary>
    /// Assumes an IPv4 header without options (20 bytes), so the ports sit at 14+20 = 34 (source)
    /// and 36 (destination). A jump lands at its own index + 1 + Jt/Jf, so index 1 with Jf=6 goes
    /// to index 8, the drop.
    /// </summary>
    private static List<BpfInstruction> BpfIPv4(int port) => new(10)
    {
        // Check if it is an Ethernet type II frame, if not, jump to end (drop).
        new(){ Code = BpfOpcode.LDHa, Jt = 0, Jf = 0, K = 12},
        new(){ Code = BpfOpcode.Jeq,  Jt = 0, Jf = 6, K = 0x800}, // 0x800 = EtherType IPv4

        // Is IPv4 protocol type is 17 (udp), if not, jump to end (drop).
        new(){ Code = BpfOpcode.LDBa, Jt = 0, Jf = 0, K = 23},
        new(){ Code = BpfOpcode.Jeq,  Jt = 0, Jf = 4, K = 17},

        // Accept if the UDP destination or source port matches, otherwise drop.
        new(){ Code = BpfOpcode.LDHa, Jt = 0, Jf = 0, K = 36}, // Destination port
        new(){ Code = BpfOpcode.Jeq,  Jt = 3, Jf = 0, K = (uint)port},
        new(){ Code = BpfOpcode.LDHa, Jt = 0, Jf = 0, K = 34}, // Source port
        new(){ Code = BpfOpcode.Jeq,  Jt = 1, Jf = 0, K = (uint)port},

        // Drop, or accept the whole packet.
        new(){ Code = BpfOpcode.Ret,  Jt = 0, Jf = 0, K = 0},
        new(){ Code = BpfOpcode.Ret,  Jt = 0, Jf = 0, K = uint.MaxValue},
    };

    /// <summary>
    /// IPv6 has a fixed 40-byte header, so the ports sit at 14+40 = 54 and 56. Next header 17 jumps
    /// to the port checks at index 8. Next header 0, 43, 44 or 60 jumps to the accept at index 13
    /// without any port check, because the port offset is unknown behind extension headers. Any
    /// other value drops.
    /// </summary>
    private static List<BpfInstruction> BpfIPv6(int port) => new(14)
    {
        // Check if it is an Ethernet type II frame, if not, jump to end (drop).
        new(){ Code = BpfOpcode.LDHa, Jt = 0, Jf = 0, K = 12},
        new(){ Code = BpfOpcode.Jeq,  Jt = 0, Jf = 10, K = 0x86DD }, // 0x86DD = EtherType IPv6

        // Is this IPv6 with nextheader 17 (UDP)?
        new(){ Code = BpfOpcode.LDBa, Jt = 0, Jf = 0, K = 20},
        new(){ Code = BpfOpcode.Jeq,  Jt = 4, Jf = 0, K = 17}, // IPv6 nextheader = UDP?

        // Accept packets with extension headers (hop-by-hop, routing, fragment, destination options).
        new(){ Code = BpfOpcode.Jeq,  Jt = 8, Jf = 0, K = 0},
        new(){ Code = BpfOpcode.Jeq,  Jt = 7, Jf = 0, K = 43},
        new(){ Code = BpfOpcode.Jeq,  Jt = 6, Jf = 0, K = 44},
        new(){ Code = BpfOpcode.Jeq,  Jt = 5, Jf = 4, K = 60},

        // Accept if the UDP destination or source port matches, otherwise drop.
        new(){ Code = BpfOpcode.LDHa,  Jt = 0, Jf = 0, K = 56 },  // Destination port
        new(){ Code = BpfOpcode.Jeq,  Jt = 3, Jf = 0, K = (uint)port},
        new(){ Code = BpfOpcode.LDHa,  Jt = 0, Jf = 0, K = 54},  // Source port
        new(){ Code = BpfOpcode.Jeq,  Jt = 1, Jf = 0, K = (uint)port},

        // Drop, or accept the whole packet.
        new(){ Code = BpfOpcode.Ret,  Jt = 0, Jf = 0, K = 0},
        new(){ Code = BpfOpcode.Ret,  Jt = 0, Jf = 0, K = uint.MaxValue},
    };
}
