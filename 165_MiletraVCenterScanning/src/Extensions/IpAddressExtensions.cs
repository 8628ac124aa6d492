/*
 * Converts strings and 32-bit integers to IPAddress values and does subnet arithmetic on them. A
 * network address comes from ANDing each byte with the mask. Two addresses share a subnet when
 * both give equal network addresses. The subnet search applies that test to a list of
 * address-and-mask pairs and skips link-local inputs.
 */
using System.Net;
using Miletra.VCenterScanning.Domain;

namespace Miletra.VCenterScanning.Extensions;

public static class IpAddressExtensions {
    /// <summary>
    /// Returns null when the string is null or does not parse, because TryParse leaves the out
    /// value null.
    /// </summary>
    public static IPAddress ToIpAddress(this string ipAddressString) {
        IPAddress.TryParse(ipAddressString, out var ipAddress);
        return ipAddress;
    }

    public static IPAddress ToIpAddress(this uint? ipAddress) {
        if (!ipAddress.HasValue) {
            return null;
        }

        // Highest byte first: 0xC0A80001 splits into 192, 168, 0, 1, which gives 192.168.0.1.
        byte[] ip = [
            (byte)((ipAddress & 0xFF000000) >> 24),
            (byte)((ipAddress & 0x00FF0000) >> 16),
            (byte)((ipAddress & 0x0000FF00) >> 8),
            (byte)(ipAddress & 0x000000FF)
        ];

        return new IPAddress(ip);
    }

    public static string PrefixToSubnetmask(this int cidr)
    {
        var shiftedOffset = 32 - cidr;
        // Sets the top cidr bits, and the long shift keeps cidr 32 from wrapping. For 24, 0xFFFFFF
        // shifted left by 8 gives 0xFFFFFF00.
        int mask = -1 & (int)(((1L << cidr) - 1L) << shiftedOffset);

        // Puts the mask in network byte order for the IPAddress constructor, so 24 yields
        // 255.255.255.0.
        return new IPAddress((uint)IPAddress.HostToNetworkOrder(mask)).ToString();
    }

    public static IPAddress GetNetworkAddress(this IPAddress address, IPAddress subnetMask)
    {
        var ipAdressBytes = address.GetAddressBytes();
        var subnetMaskBytes = subnetMask.GetAddressBytes();

        if (ipAdressBytes.Length != subnetMaskBytes.Length) {
            throw new ArgumentException("Lengths of IP address and subnet mask do not match.");
        }

        var broadcastAddress = new byte[ipAdressBytes.Length];
        for (int i = 0; i < broadcastAddress.Length; i++) {
            broadcastAddress[i] = Convert.ToByte(ipAdressBytes[i] & subnetMaskBytes[i]);
        }

        return new IPAddress(broadcastAddress);
    }
 
    public static bool IsIpAddressInSameSubnet(this IPAddress address, IPAddress address2, IPAddress subnetMask)
    {
        var network1 = address.GetNetworkAddress(subnetMask);
        var network2 = address2.GetNetworkAddress(subnetMask);

        return network1.Equals(network2);
    }

    public static Ipv4AndMask FindIpAddressInSubnetOfIpAddresses(this IPAddress ipAddress, List<Ipv4AndMask> ipAddresses)
    {
        if (ipAddress != null && !ipAddress.IsLinkLocal() && ipAddresses != null)
        {
            try {
                // SingleOrDefault throws when more than one entry matches. The catch turns that,
                // and any length mismatch between address and mask, into null.
                return ipAddresses.SingleOrDefault(ip => ipAddress.IsIpAddressInSameSubnet(ip.Ipv4Address, ip.SubnetMask));
            }
            catch {}
        }
        return null;
    }

    public static bool IsLinkLocal(this IPAddress address)
    {
        byte[] ipAddressBytes = address.GetAddressBytes();

        return address.AddressFamily switch {
            System.Net.Sockets.AddressFamily.InterNetwork => ipAddressBytes[0] == 169 && ipAddressBytes[1] == 254,
            System.Net.Sockets.AddressFamily.InterNetworkV6 => ipAddressBytes[0] == 254 && (ipAddressBytes[1] & 0xC0) == 128,
            _ => false
        };
    }
}
