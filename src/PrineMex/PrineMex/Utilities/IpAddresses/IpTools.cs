using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Miletra.VCenterScanning.Extensions;

namespace PrineMex.Utilities.IpAddresses;

public static partial class IpTools
{
    /// <summary>The broadcast address of an IPv4 address and mask; null when either does not parse.</summary>
    public static IPAddress GetBroadcastAddress(string ipValue, string maskValue) =>
        IPAddress.TryParse(ipValue, out var address) && IPAddress.TryParse(maskValue, out var mask) && address.AddressFamily == AddressFamily.InterNetwork && mask.AddressFamily == AddressFamily.InterNetwork
            ? IPAddressExtensions.GetBroadcastAddress(address, mask)
            : null;

    /// <summary>
    /// The reverse DNS name of an address, as 165's IpMacInfo reads it: empty when the address does not parse or resolve, or
    /// when the name is the address itself, the scan server's name or one of its subdomains.
    /// </summary>
    public static string GetDnsNameForIpAddressExcludeScanServerName(object ipAddress, string thisServer)
    {
        try
        {
            var address = IPAddress.Parse(ipAddress?.ToString() ?? string.Empty);
            var name = Dns.GetHostEntry(address).HostName;
            var isServer = !string.IsNullOrEmpty(thisServer) && (string.Equals(name, thisServer, StringComparison.InvariantCultureIgnoreCase) || name.StartsWith(thisServer + ".", StringComparison.InvariantCultureIgnoreCase));
            return string.Equals(name, address.ToString(), StringComparison.InvariantCultureIgnoreCase) || isServer ? string.Empty : name;
        }
        catch (Exception ex) when (ex is FormatException or SocketException or ArgumentException)
        {
            return string.Empty;
        }
    }

    /// <summary>The first address a host name resolves to (IPv4 first); null when it does not resolve.</summary>
    public static IPAddress GetIpAddressFromHostName(string fQDN)
    {
        try
        {
            var addresses = Dns.GetHostAddresses(fQDN);
            return addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses.FirstOrDefault();
        }
        catch (Exception ex) when (ex is SocketException or ArgumentException)
        {
            return null;
        }
    }

    /// <summary>Carrier-grade NAT space, 100.64.0.0/10.</summary>
    public static bool IsCgnat(object scanDestination) =>
        IPAddress.TryParse(scanDestination?.ToString(), out var address) && address.AddressFamily == AddressFamily.InterNetwork
        && address.GetAddressBytes() is var b && b[0] == 100 && (b[1] & 0xC0) == 64;

    public static bool IsIPv4Address(object scanDestination) =>
        IPAddress.TryParse(scanDestination?.ToString(), out var address) && address.AddressFamily == AddressFamily.InterNetwork;

    /// <summary>169.254.0.0/16 or fe80::/10 (165's IpAddressExtensions.IsLinkLocal).</summary>
    public static bool IsLinkLocal(object scanDestination) =>
        IPAddress.TryParse(scanDestination?.ToString(), out var address) && address.IsLinkLocal();
}
