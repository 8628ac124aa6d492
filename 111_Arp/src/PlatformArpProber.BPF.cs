using System;
using System.Collections.Generic;
using System.Net;
using Miletra.Networking.RawSocket.BPF;

/// <summary>
/// Builds BPF programs for ARP capture.
/// </summary>
internal static class ArpBpfFilterBuilder
{
    /// <summary>
    /// <para>Builds a BPF program at run-time that accepts ARP replies sent from <paramref name="excludeIp"/> and drops every other packet.</para>
    /// Intermediate code: quote
    ///     #   inst                                      pc jt jf
    ///     -----------------------------------------------------
    ///     0:  ldh [20]                                  0  0  0
    ///     1:  jeq #0x2 jt 2 jf 4                        1  0  2
    ///     2:  ld [28]                                   2  0  0
    ///     3:  jeq #<paramref name="excludeIp"/> jt 5 jf 4      3  1  0
    ///     4:  ret #0                                    4  0  0
    ///     5:  ret #-1                                   5  0  0
    /// endquote
    /// </summary>
    /// <param name="excludeIp">IPv4 sender address of the ARP replies to keep</param>
    public static List<BpfInstruction> CreateIpv4FilterProgram(IPAddress excludeIp)
    {
        ArgumentNullException.ThrowIfNull(excludeIp, nameof(excludeIp));
        if (excludeIp.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
        {
            throw new ArgumentException("excludeIp must be a valid IPv4 address.", nameof(excludeIp));
        }

        Span<byte> ipBytes = stackalloc byte[4];

        excludeIp.TryWriteBytes(ipBytes, out _);
        var ipUnsigned = (uint)(ipBytes[0] << 24 | ipBytes[1] << 16 | ipBytes[2] << 8 | ipBytes[3]);

        return
        [
            new BpfInstruction() { Code = BpfOpcode.BPF_LD | BpfOpcode.BPF_H | BpfOpcode.BPF_ABS, Jt = 0x00, Jf = 0x00, K = 0x14 },
            new BpfInstruction() { Code = BpfOpcode.BPF_JMP | BpfOpcode.BPF_JEQ | BpfOpcode.BPF_K, Jt = 0x00, Jf = 0x02, K = 0x02 },

            new BpfInstruction() { Code = BpfOpcode.BPF_LD | BpfOpcode.BPF_W | BpfOpcode.BPF_ABS, Jt = 0x00, Jf = 0x00, K = 0x1C },
            new BpfInstruction() { Code = BpfOpcode.BPF_JMP | BpfOpcode.BPF_JEQ | BpfOpcode.BPF_K, Jt = 0x01, Jf = 0x00, K = ipUnsigned },

            new BpfInstruction() { Code = BpfOpcode.BPF_RET | BpfOpcode.BPF_K, Jt = 0x00, Jf = 0x00, K = 0x00 },
            new BpfInstruction() { Code = BpfOpcode.BPF_RET | BpfOpcode.BPF_K, Jt = 0x00, Jf = 0x00, K = 0xffffffff },
        ];
    }
}
