// 128's IPv4 range helpers (missing): network/broadcast address of an interface and the addresses between.
using System.Net;

namespace PrineMex.Utilities.IpAddresses;

public static class IPAddressExtensions
{
    public static uint IPAddressToNumber(IPAddress address)
    {
        var b = address.MapToIPv4().GetAddressBytes();
        return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
    }

    public static string NumberToIPAddress(uint value) =>
        new IPAddress(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }).ToString();

    public static IPAddress GetNetworkAddress(IPAddress address, IPAddress subnetMask) =>
        IPAddress.Parse(NumberToIPAddress(IPAddressToNumber(address) & IPAddressToNumber(subnetMask)));

    public static IPAddress GetBroadcastAddress(IPAddress address, IPAddress subnetMask) =>
        IPAddress.Parse(NumberToIPAddress(IPAddressToNumber(address) | ~IPAddressToNumber(subnetMask)));

    /// <summary>The host addresses between the network and broadcast address (both left out), at most
    /// <paramref name="maxCount"/>, without the known ones.</summary>
    public static IEnumerable<string> GetAllIpAddressesInRange(IPAddress networkAddress, IPAddress broadcastAddress, int maxCount, ICollection<string> knownIpAddresses)
    {
        uint first = IPAddressToNumber(networkAddress) + 1, last = IPAddressToNumber(broadcastAddress);
        int count = 0;
        for (uint n = first; n < last && count < maxCount; n++, count++)
        {
            var ip = NumberToIPAddress(n);
            if (knownIpAddresses == null || !knownIpAddresses.Contains(ip))
                yield return ip;
        }
    }
}
