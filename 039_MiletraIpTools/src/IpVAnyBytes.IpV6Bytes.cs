/*
 * Classifies 16-byte IPv6 addresses, where private means unique-local or link-local, and
 * GetPrivateIpV6OrNone returns IPv6None for anything else.
 */
using System.Buffers.Binary;
using System.Net;

namespace Miletra.IpTools;

internal static class IpV6Bytes
{
    internal static IPAddress GetPrivateIpV6OrNone(ReadOnlySpan<byte> ipV6Bytes)
    {
        return ipV6Bytes.IsPrivateIpV6() ? new IPAddress(ipV6Bytes) : IPAddress.IPv6None;
    }

    /// <summary>
    /// Reads the address as two big-endian 64-bit halves; only ::1 has zero in the first half and
    /// one in the second.
    /// </summary>
    internal static bool IsLoopBackIpV6(this ReadOnlySpan<byte> ipBytes)
    {
        // Check for loopback address
        return ipBytes.Length == 16
               && BinaryPrimitives.ReadUInt64BigEndian(ipBytes[..8]) == 0
               && BinaryPrimitives.ReadUInt64BigEndian(ipBytes[8..]) == 1;
    }

    internal static bool IsLinkLocalIpV6(this ReadOnlySpan<byte> ipBytes)
    {
        // Matches fe80::/10: the first byte is 0xFE and the top two bits of the second byte are
        // 10, so second bytes run from 0x80 to 0xBF.
        return ipBytes.Length == 16 && ipBytes[0] == 254 && (ipBytes[1] & 0xC0) == 0x80;
    }

    internal static bool IsPrivateIpV6(this ReadOnlySpan<byte> ipBytes)
    {
        if (ipBytes.Length != 16)
        {
            return false;
        }

        byte b0 = ipBytes[0];

        // Unique-Local Addresses (fc00::/7)
        if (b0 is (0xFC or 0xFD))
        {
            return true;
        }

        return IsLinkLocalIpV6(ipBytes);
    }
}
