using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;

namespace PrineMex.Utilities.IpAddresses;

/// <summary>This machine's ARP cache: /proc/net/arp where the system has it, else the output of "arp -a".</summary>
public static partial class IPInfo
{
    public static string GetARPResult()
    {
        if (File.Exists("/proc/net/arp"))
            return File.ReadAllText("/proc/net/arp");
        using var arp = Process.Start(new ProcessStartInfo("arp", "-a") { RedirectStandardOutput = true, UseShellExecute = false, CreateNoWindow = true })!;
        var output = arp.StandardOutput.ReadToEnd();
        arp.WaitForExit();
        return output;
    }

    /// <summary>The IPv4 address the ARP cache holds for the MAC address (written with colons, dashes or neither); null when none.</summary>
    public static string GetIpAddress(string mac)
    {
        var wanted = Plain(mac);
        if (wanted.Length == 0)
            return null;
        return GetARPResult().Split('\n')
            .Select(line => line.Split((char[])[' ', '\t'], StringSplitOptions.RemoveEmptyEntries))
            .FirstOrDefault(fields => fields.Length > 1 && IPAddress.TryParse(fields[0], out _) && fields.Skip(1).Any(field => Plain(field) == wanted))?[0];
    }

    private static string Plain(string mac) => (mac ?? "").Replace(":", "").Replace("-", "").Trim().ToLowerInvariant();
}
