using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using NetTools;

namespace Miletra.IpTools;

public static partial class IpAddressExtensions
{
    public static IPAddress ToIpAddress(this string ipAddressString)
    {
        return IPAddress.TryParse(ipAddressString, out IPAddress? address) ? address : null;
    }

    public static IPAddress ToIpAddress(this UInt128 ipAddress, AddressFamily addressFamily)
    {
        // Only the two IP families have a defined byte layout here; anything else is rejected
        // before any bytes are built.
        if (addressFamily is not (AddressFamily.InterNetwork or AddressFamily.InterNetworkV6))
        {
            throw new ArgumentException($"Incorrect {nameof(AddressFamily)}: {addressFamily}");
        }

        // Sixteen bytes hold either family; an IPv4 value sits in the last four bytes of the
        // big-endian form.
        Span<byte> bytes = stackalloc byte[16];
        // Big-endian puts the most significant part first, matching network byte order, so
        // 0xC0A80001 ends as bytes 192,168,0,1.
        BinaryPrimitives.WriteUInt128BigEndian(bytes, ipAddress);

        // For IPv4 the upper 96 bits are dropped, so a value above uint.MaxValue is cut to its low
        // 32 bits.
        IPAddress returnValue = addressFamily == AddressFamily.InterNetwork
            ? new IPAddress(bytes.Slice(bytes.Length - 4, 4))
            : new IPAddress(bytes);

        return returnValue;
    }

    public static IPAddress ToIpv4Address(this uint ipAddress)
    {
        return new IPAddress(
            [
                (byte)((ipAddress & 0xFF00_0000) >> 24),
                (byte)((ipAddress & 0x00FF_0000) >> 16),
                (byte)((ipAddress & 0x0000_FF00) >> 8),
                (byte)(ipAddress & 0x0000_00FF)
            ]);
    }

    /// <summary>
    /// Counts inclusively and is order-independent; the result saturates at int.MaxValue instead of
    /// overflowing.
    /// </summary>
    public static int GetCount(this IPAddress ipAddressStart, IPAddress ipAddressEnd)
    {
        CheckIpAddress(ipAddressStart);
        CheckIpAddress(ipAddressEnd);
        CheckIpAddressFamilies(ipAddressStart, ipAddressEnd);

        UInt128 start = ipAddressStart.ToNumber();
        UInt128 end = ipAddressEnd.ToNumber();
        // The absolute difference, so swapping start and end gives the same count.
        UInt128 count = start <= end ? end - start : start - end;

        if (count < int.MaxValue)
        {
            count++;
        }

        // Larger counts, common for IPv6 ranges, clamp to int.MaxValue.
        return count <= int.MaxValue ? (int)count : int.MaxValue;
    }

    /// <summary>
    /// Same inclusive, saturating count as GetCount, capped at long.MaxValue.
    /// </summary>
    public static long GetLongCount(this IPAddress ipAddressStart, IPAddress ipAddressEnd)
    {
        CheckIpAddress(ipAddressStart);
        CheckIpAddress(ipAddressEnd);
        CheckIpAddressFamilies(ipAddressStart, ipAddressEnd);

        UInt128 start = ipAddressStart.ToNumber();
        UInt128 end = ipAddressEnd.ToNumber();
        UInt128 count = start <= end ? end - start : start - end;

        if (count < long.MaxValue)
        {
            count++;
        }

        return count <= long.MaxValue ? (long)count : long.MaxValue;
    }

    /// <summary>
    /// Unknown families yield 0, which makes GetSubnetMask accept only a prefix of 0.
    /// </summary>
    public static int ByteLength(this AddressFamily addressFamily)
    {
        return addressFamily switch
        {
            AddressFamily.InterNetwork => 4,
            AddressFamily.InterNetworkV6 => 16,
            _ => 0
        };
    }

    public static int ByteLength(this IPAddress ipAddress)
        => ipAddress.AddressFamily.ByteLength();

    public static uint Ipv4ToNumber(this IPAddress ipAddress)
    {
        if (ipAddress.AddressFamily != AddressFamily.InterNetwork)
        {
            throw new ArgumentException($"IP address does not have the correct AddressFamily: {ipAddress.AddressFamily}");
        }

        uint number = 0;
        Span<byte> bytes = stackalloc byte[4];
        // The family check above guarantees four bytes, so the write always fits the buffer.
        _ = ipAddress.TryWriteBytes(bytes, out _);

        foreach (byte b in bytes)
        {
            number <<= 8;
            number |= b;
        }

        return number;
    }

    public static bool IsPublic(this IPAddress ipAddress)
        => !ipAddress.IsPrivate();

    public static IPAddress GetSubnetMask(this AddressFamily addressFamily, int prefixLength)
    {

        int byteLength = addressFamily.ByteLength();
        // The upper bound is 32 for IPv4 and 128 for IPv6; equal to the bound gives an all-ones
        // mask.
        if (prefixLength < 0 || prefixLength > byteLength * 8)
        {
            throw new ArgumentOutOfRangeException(nameof(prefixLength), $"Prefix length must be between 0 and {byteLength * 8}.");
        }

        Span<byte> mask = stackalloc byte[byteLength];

        // Whole octets of the prefix are set first; a prefix of 0 leaves the mask all zeros.
        for (int i = 0; i < prefixLength / 8; i++)
        {
            mask[i] = 0xFF;
        }

        // A partial octet keeps its top bits; a prefix of 20 puts 0xF0 in byte 2, giving
        // 255.255.240.0.
        if (prefixLength % 8 != 0)
        {
            mask[prefixLength / 8] = (byte)(0xFF << (8 - (prefixLength % 8)));
        }

        return new IPAddress(mask);
    }

    /// <summary>
    /// Determines whether the current IP address is in the same subnet as the specified other IP address.
    /// </summary>
    /// <param name="address">The current IP address.</param>
    /// <param name="other">The other IP address to compare to.</param>
    /// <param name="subnetMask">The subnet mask.</param>
    /// <returns>True if the current IP address is in the same subnet as the other IP address; otherwise, false.</returns>
    public static bool IsIpAddressInSameSubnet(this IPAddress address, IPAddress other, IPAddress subnetMask)
    {
        // Both sides use the same mask, so they compare equal only when their masked network parts
        // match.
        IPAddress network1 = address.GetNetworkAddress(subnetMask);
        IPAddress network2 = other.GetNetworkAddress(subnetMask);

        return network1.Equals(network2);
    }

    private static void CheckIpAddress(IPAddress ipAddress)
    {
        if (ipAddress.AddressFamily != AddressFamily.InterNetwork
            && ipAddress.AddressFamily != AddressFamily.InterNetworkV6)
        {
            throw new ArgumentException($"IP address does not have the correct address family: {ipAddress.AddressFamily}");
        }
    }

    private static void CheckIpAddressFamilies(IPAddress first, IPAddress second)
    {
        if (first.AddressFamily != second.AddressFamily)
        {
            throw new ArgumentException("Address families do not match.");
        }
    }

    /// <summary>
    /// If <paramref name="primary"/> is not None, return it, otherwise return <paramref name="fallback"/>.
    /// </summary>
    /// <param name="primary">The IP address to check.</param>
    /// <param name="fallback">The fallback IP address.</param>
    /// <returns>On <paramref name="primary"/> if not None; otherwise, <paramref name="fallback"/>.</returns>
    public static IPAddress? Or(this IPAddress? primary, IPAddress? fallback)
    {
        // A null primary and IPAddress.None are both treated as absent.
        return primary is not null && IsSome(primary) ? primary : fallback;
    }

    /// <summary>
    /// If <paramref name="primary"/> is null, return IPAddress.None, otherwise return <paramref name="primary"/>.
    /// </summary>
    /// <param name="primary">The IP address to check.</param>
    /// <returns>IPAddress.None if <paramref name="primary"/> is null, otherwise <paramref name="primary"/>.</returns>
    public static IPAddress OrNone(this IPAddress? primary)
    {
        return primary ?? IPAddress.None;
    }

    /// <summary>
    /// Return the first IP address that is not None; otherwise, return null.
    /// </summary>
    /// <param name="primary">The primary IP address.</param>
    /// <param name="fallbacks">The fallback IP addresses.</param>
    /// <returns>The first IP address that is not None; otherwise, null.</returns>
    public static IPAddress? Coalesce(this IPAddress? primary, params IPAddress?[] fallbacks)
    {
        // Null and None entries are skipped; an empty fallback list with no usable primary returns
        // null.
        if (primary is not null && IsSome(primary))
        {
            return primary;
        }

        foreach (IPAddress? fallback in fallbacks)
        {
            if (fallback is not null && IsSome(fallback))
            {
                return fallback;
            }
        }

        return null;
    }

    /// <summary>
    /// Return the first IP address that is not None; otherwise, return None.
    /// </summary>
    /// <param name="primary">The primary IP address.</param>
    /// <param name="fallbacks">The fallback IP addresses.</param>
    /// <returns>The first IP address that is not None; otherwise, None.</returns>
    public static IPAddress CoalesceNone(this IPAddress? primary, params IPAddress?[] fallbacks)
    {
        // Turns the null result of Coalesce into IPAddress.None so callers never get null.
        return primary.Coalesce(fallbacks).OrNone();
    }

    /// <summary>
    /// Determines whether the current IP address is None.
    /// </summary>
    /// <param name="primary">The IP address to check.</param>
    /// <returns>True if the current IP address is None; otherwise, False.</returns>
    public static bool IsNone(this IPAddress primary)
    {
        return primary.Equals(IPAddress.None);
    }

    /// <summary>
    /// Determines whether the current IP address is not None.
    /// </summary>
    /// <param name="primary">The IP address to check.</param>
    /// <returns>True if the current IP address is not None; otherwise, False.</returns>
    public static bool IsSome(this IPAddress primary)
    {
        return !primary.Equals(IPAddress.None);
    }
}
