/*
 * Routes raw address bytes to the IPv4 or IPv6 classifiers by span length alone. 4 bytes go to the
 * IPv4 rules and 16 bytes to the IPv6 rules, and any other length is neither loopback, link-local
 * nor private.
 */
using System.Net;

namespace Miletra.IpTools;

public static class IpBytes
{
    public static bool IsLoopBackIp(this ReadOnlySpan<byte> ipBytes)
    {
        return ipBytes.Length switch
        {
            4 => IpV4Bytes.IsLoopBackIpV4(ipBytes),
            16 => IpV6Bytes.IsLoopBackIpV6(ipBytes),
            _ => false,
        };
    }

    public static bool IsLinkLocal(this ReadOnlySpan<byte> ipBytes)
    {
        return ipBytes.Length switch
        {
            4 => IpV4Bytes.IsLinkLocalIpV4(ipBytes),
            16 => IpV6Bytes.IsLinkLocalIpV6(ipBytes),
            _ => false,
        };
    }

    public static bool IsPrivateIp(ReadOnlySpan<byte> ipBytes)
    {
        return ipBytes.Length switch
        {
            4 => IpV4Bytes.IsPrivateIpV4(ipBytes),
            16 => IpV6Bytes.IsPrivateIpV6(ipBytes),
            _ => false,
        };
    }

    /// <summary>
    /// For 16 bytes, a non-private result is IPv6None from the IPv6 helper; only unmatched lengths
    /// fall through to IPAddress.None.
    /// </summary>
    public static IPAddress GetPrivateIpOrNone(ReadOnlySpan<byte> ipBytes)
    {
        return ipBytes.Length switch
        {
            4 => IpV4Bytes.GetPrivateIpV4OrNone(ipBytes),
            16 => IpV6Bytes.GetPrivateIpV6OrNone(ipBytes),
            _ => IPAddress.None,
        };
    }

}
