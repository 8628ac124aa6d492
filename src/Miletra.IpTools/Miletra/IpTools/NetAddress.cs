using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;

namespace Miletra.IpTools;

/// <summary>
/// An IPv4 or IPv6 address as a value type: the address as a 128-bit number plus its version.
/// The default value is <see cref="None"/>, the one invalid address.
/// </summary>
public readonly struct NetAddress : IEquatable<NetAddress>, IComparable<NetAddress>
{
    private readonly UInt128 _value;
    private readonly byte _version; // 0 = None, 4, 6

    private NetAddress(UInt128 value, byte version)
    {
        _version = version;
        _value = version == 4 ? value & uint.MaxValue : value;
    }

    public static NetAddress None => default;

    public bool IsValid => _version != 0;

    public bool IsIpV6 => _version == 6;

    private int ByteLength => _version == 6 ? 16 : _version == 4 ? 4 : 0;

    public bool IsPrivate => IsValid && IpBytes.IsPrivateIp(Bytes());

    public bool IsLoopback => IsValid && ((ReadOnlySpan<byte>)Bytes()).IsLoopBackIp();

    public bool IsLinkLocal => IsValid && ((ReadOnlySpan<byte>)Bytes()).IsLinkLocal();

    /// <summary>4 bytes give an IPv4 address; any other length gives None.</summary>
    public static NetAddress FromIpV4Bytes(ReadOnlySpan<byte> bytes)
        => bytes.Length == 4 ? new NetAddress(BinaryPrimitives.ReadUInt32BigEndian(bytes), 4) : None;

    /// <summary>16 bytes give an IPv6 address; any other length gives None.</summary>
    public static NetAddress FromIpV6Bytes(ReadOnlySpan<byte> bytes)
        => bytes.Length == 16 ? new NetAddress(BinaryPrimitives.ReadUInt128BigEndian(bytes), 6) : None;

    /// <summary>4 or 16 bytes give an IPv4 or IPv6 address; any other length gives None.</summary>
    public static NetAddress FromBytes(ReadOnlySpan<byte> bytes)
        => bytes.Length == 4 ? FromIpV4Bytes(bytes) : FromIpV6Bytes(bytes);

    public static bool TryParse(ReadOnlySpan<char> text, out NetAddress address)
    {
        address = IPAddress.TryParse(text.Trim(), out var ip) ? (NetAddress)ip : None;
        return address.IsValid;
    }

    /// <summary>Writes the address in network order (4 or 16 bytes); false for None or a short destination.</summary>
    public bool TryWriteBytes(Span<byte> destination, out int bytesWritten)
    {
        bytesWritten = 0;
        if (!IsValid || destination.Length < ByteLength)
            return false;
        if (IsIpV6)
            BinaryPrimitives.WriteUInt128BigEndian(destination, _value);
        else
            BinaryPrimitives.WriteUInt32BigEndian(destination, (uint)_value);
        bytesWritten = ByteLength;
        return true;
    }

    /// <summary>Writes the address text ("10.0.0.1", "fd00::1"); false for None or a short destination.</summary>
    public bool TryWriteChars(Span<char> destination, out int charsWritten)
    {
        charsWritten = 0;
        return IsValid && ((IPAddress)this).TryFormat(destination, out charsWritten);
    }

    /// <summary>The next address; past the last address of its version it wraps to the first.</summary>
    public NetAddress Next() => Add(1);

    /// <summary>The address <paramref name="count"/> places further (back when negative), wrapping within its version.</summary>
    public NetAddress Add(long count)
        => IsValid ? new NetAddress(count >= 0 ? _value + (UInt128)count : _value - (UInt128)(-(Int128)count), _version) : None;

    public NetAddress GetNetworkAddress(byte prefixLength) => IsValid ? new NetAddress(_value & ~HostMask(prefixLength), _version) : None;

    public NetAddress GetBroadcastAddress(byte prefixLength) => IsValid ? new NetAddress(_value | HostMask(prefixLength), _version) : None;

    private UInt128 HostMask(byte prefixLength)
    {
        var bits = ByteLength * 8;
        if (prefixLength > bits)
            throw new ArgumentOutOfRangeException(nameof(prefixLength), $"Prefix must be 0-{bits}");
        return prefixLength == bits ? UInt128.Zero : (UInt128.One << (bits - prefixLength)) - 1;
    }

    /// <summary>Number of addresses from this one to <paramref name="other"/>, both included, in either order; at most long.MaxValue.</summary>
    public long GetCount(NetAddress other)
    {
        var difference = _value >= other._value ? _value - other._value : other._value - _value;
        return difference >= long.MaxValue ? long.MaxValue : (long)difference + 1;
    }

    /// <summary>True when this address and <paramref name="other"/> are in one subnet under <paramref name="subnetMask"/>.</summary>
    public bool IsIpAddressInSameSubnet(IPAddress other, IPAddress subnetMask)
        => IsValid && ((IPAddress)this).IsIpAddressInSameSubnet(other, subnetMask);

    private byte[] Bytes()
    {
        var bytes = new byte[ByteLength];
        TryWriteBytes(bytes, out _);
        return bytes;
    }

    public static explicit operator NetAddress(IPAddress address) => address?.AddressFamily switch
    {
        AddressFamily.InterNetwork => FromIpV4Bytes(address.GetAddressBytes()),
        AddressFamily.InterNetworkV6 => FromIpV6Bytes(address.GetAddressBytes()),
        _ => None
    };

    /// <summary>None converts to IPAddress.None.</summary>
    public static explicit operator IPAddress(NetAddress address)
        => address.IsValid ? new IPAddress(address.Bytes()) : IPAddress.None;

    public override string ToString() => IsValid ? ((IPAddress)this).ToString() : string.Empty;

    /// <summary>None sorts first, then IPv4, then IPv6, each by number.</summary>
    public int CompareTo(NetAddress other)
        => _version != other._version ? _version.CompareTo(other._version) : _value.CompareTo(other._value);

    public bool Equals(NetAddress other) => _version == other._version && _value == other._value;
    public override bool Equals(object obj) => obj is NetAddress other && Equals(other);
    public override int GetHashCode() => HashCode.Combine(_value, _version);

    public static bool operator ==(NetAddress left, NetAddress right) => left.Equals(right);
    public static bool operator !=(NetAddress left, NetAddress right) => !left.Equals(right);
    public static bool operator <(NetAddress left, NetAddress right) => left.CompareTo(right) < 0;
    public static bool operator >(NetAddress left, NetAddress right) => left.CompareTo(right) > 0;
    public static bool operator <=(NetAddress left, NetAddress right) => left.CompareTo(right) <= 0;
    public static bool operator >=(NetAddress left, NetAddress right) => left.CompareTo(right) >= 0;
}
