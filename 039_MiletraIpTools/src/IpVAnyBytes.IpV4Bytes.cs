/*
 * Classifies 4-byte IPv4 addresses by matching their leading bytes against fixed blocks.
 * IsPrivateIpV4 counts as private not only the private-use ranges but every other block listed in
 * its cases, including the reserved top block. GetPrivateIpV4OrNone wraps that test and returns
 * either the address or IPAddress.None.
 */
using System.Net;

namespace Miletra.IpTools;

// https://datatracker.ietf.org/doc/html/rfc6890
// https://datatracker.ietf.org/doc/html/rfc5735
// https://datatracker.ietf.org/doc/html/rfc1918
// https://datatracker.ietf.org/doc/html/rfc3927

internal static class IpV4Bytes
{
    internal static IPAddress GetPrivateIpV4OrNone(ReadOnlySpan<byte> ipV4Bytes)
    {
        return ipV4Bytes.IsPrivateIpV4() ? new IPAddress(ipV4Bytes) : IPAddress.None;
    }

    internal static bool IsLoopBackIpV4(this ReadOnlySpan<byte> ipBytes)
    {
        // Check for loopback address 127.0.0.0/8
        return ipBytes.Length > 0 && ipBytes[0] == 127;
    }

    internal static bool IsLinkLocalIpV4(this ReadOnlySpan<byte> ipBytes)
    {
        return ipBytes.Length == 4 && ipBytes[0] == 169 && ipBytes[1] == 254;
    }

    internal static bool IsPrivateIpV4(this ReadOnlySpan<byte> ipBytes)
    {
        // Any length other than 4, including an empty span, is not private, which also keeps the
        // indexing below in bounds.
        if (ipBytes.Length != 4)
        {
            return false;
        }

        switch (ipBytes[0])
        {
            case 10:
                return true;  // 10.0.0.0/8
            case 192:
                if (ipBytes[1] == 168)
                {
                    return true;  // 192.168.0.0/16
                }

                if (ipBytes[1] == 0 && ipBytes[2] == 2)
                {
                    return true; // 192.0.2.0/24
                }

                if (ipBytes[1] == 0 && ipBytes[2] == 0)
                {
                    return true; // 192.0.0.0/24
                }

                if (ipBytes[1] == 88 && ipBytes[2] == 99)
                {
                    return true; // 192.88.99.0/24
                }

                break;
            case 172:
                // Masking keeps the top nibble, so second bytes 16 through 31 match: 172.20 gives
                // 0x14 & 0xF0 = 0x10, while 172.32 gives 0x20.
                if ((ipBytes[1] & 0xF0) == 0x10)  // 0x10 - 16
                {
                    return true; // 172.16.0.0 - 172.31.255.255 
                }

                break;
            case 100:
                // The top two bits must be 01, which admits second bytes 64 through 127: 100.100
                // gives 0x64 & 0xC0 = 0x40.
                if ((ipBytes[1] & 0xC0) == 0x40)  // 0x40 - 64
                {
                    return true;  // 100.64.0.0/10
                }

                break;
            case 198:
                if (ipBytes[1] == 51 && ipBytes[2] == 100)
                {
                    return true; // 198.51.100.0/24
                }

                // Accepting both 18 and 19 as the second byte covers the two /16 halves of the /15
                // block.
                if (ipBytes[1] == 18 || ipBytes[1] == 19)
                {
                    return true; // 198.18.0.0/15
                }

                break;
            case 203:
                if (ipBytes[1] == 0 && ipBytes[2] == 113)
                {
                    return true; // 203.0.113.0/24
                }

                break;
            default:
                // No case handles 169, so link-local addresses are caught here.
                if (IsLinkLocalIpV4(ipBytes))
                {
                    return true; // 169.254.0.0/16
                }

                if (ipBytes[0] >= 240)
                {
                    // 240.0.0.0/4 (reserved), except 255.255.255.255
                    return ipBytes[1] != 255 || ipBytes[2] != 255 || ipBytes[3] != 255 || ipBytes[0] != 255;
                }

                break;
        }

        return false;
    }
}
