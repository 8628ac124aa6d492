using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;

namespace Miletra.IpTools;

/// <summary>The address maths half of the partial class: numbers, masks, address kinds.</summary>
public static partial class IpAddressExtensions
{
    /// <summary>The address as a number (IPv4 in the low 32 bits).</summary>
    public static UInt128 ToNumber(this IPAddress ipAddress)
    {
        CheckIpAddress(ipAddress);
        Span<byte> bytes = stackalloc byte[16];
        ipAddress.TryWriteBytes(bytes, out var written);
        return written == 4 ? BinaryPrimitives.ReadUInt32BigEndian(bytes) : BinaryPrimitives.ReadUInt128BigEndian(bytes);
    }

    /// <summary>The address with its host bits (the zero bits of <paramref name="subnetMask"/>) cleared.</summary>
    public static IPAddress GetNetworkAddress(this IPAddress address, IPAddress subnetMask)
        => Combine(address, subnetMask, (a, m) => (byte)(a & m));

    /// <summary>The address with its host bits (the zero bits of <paramref name="subnetMask"/>) set.</summary>
    public static IPAddress GetBroadcastAddress(this IPAddress address, IPAddress subnetMask)
        => Combine(address, subnetMask, (a, m) => (byte)(a | ~m));

    public static bool IsPrivate(this IPAddress ipAddress) => IpBytes.IsPrivateIp(ipAddress.GetAddressBytes());

    public static bool IsLinkLocal(this IPAddress ipAddress) => ((ReadOnlySpan<byte>)ipAddress.GetAddressBytes()).IsLinkLocal();

    private static IPAddress Combine(IPAddress address, IPAddress subnetMask, Func<byte, byte, byte> combine)
    {
        var bytes = address.GetAddressBytes();
        var mask = subnetMask.GetAddressBytes();
        if (bytes.Length != mask.Length)
            throw new ArgumentException("Lengths of IP address and subnet mask do not match.");
        for (var i = 0; i < bytes.Length; i++)
            bytes[i] = combine(bytes[i], mask[i]);
        return new IPAddress(bytes);
    }
}

/// <summary>Compares addresses by value (family and bytes), ignoring an IPv6 scope id.</summary>
public sealed class IpAddressComparer : IEqualityComparer<IPAddress>
{
    public static IpAddressComparer Instance { get; } = new();

    public bool Equals(IPAddress x, IPAddress y)
        => ReferenceEquals(x, y) || x is not null && y is not null && x.AddressFamily == y.AddressFamily
           && x.GetAddressBytes().AsSpan().SequenceEqual(y.GetAddressBytes());

    public int GetHashCode(IPAddress obj)
    {
        var hash = new HashCode();
        hash.AddBytes(obj.GetAddressBytes());
        return hash.ToHashCode();
    }
}
