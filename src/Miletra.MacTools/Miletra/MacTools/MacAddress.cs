using System.Net.NetworkInformation;

namespace Miletra.MacTools;

/// <summary>
/// A 48-bit MAC address as a value type; its leading 24, 28 and 36 bits are the IEEE blocks
/// (MA-L/OUI, MA-M, MA-S) a vendor is registered under.
/// </summary>
public readonly struct MacAddress : IEquatable<MacAddress>
{
    private readonly ulong _value;

    /// <summary>The all-zero address, the default value.</summary>
    public static MacAddress None => default;

    /// <param name="bytes">Exactly 6 bytes, first byte first.</param>
    public MacAddress(ReadOnlySpan<byte> bytes)
    {
        if (bytes.Length != 6)
            throw new ArgumentException("A MAC address must be exactly 6 bytes.", nameof(bytes));
        foreach (var b in bytes)
            _value = _value << 8 | b;
    }

    public static MacAddress FromPhysicalAddress(PhysicalAddress address)
        => address?.GetAddressBytes() is { Length: 6 } bytes ? new MacAddress(bytes) : None;

    public PhysicalAddress ToPhysicalAddress()
    {
        var bytes = new byte[6];
        CopyTo(bytes);
        return new PhysicalAddress(bytes);
    }

    public static bool TryParse(ReadOnlySpan<char> input, out MacAddress result)
    {
        result = None;
        Span<byte> bytes = stackalloc byte[6];
        if (!MacParser.TryParseHexBytes(input, bytes, 6))
            return false;
        result = new MacAddress(bytes);
        return true;
    }

    public void CopyTo(Span<byte> destination)
    {
        if (destination.Length < 6)
            throw new ArgumentException("Destination span must be at least 6 bytes.", nameof(destination));
        for (var i = 0; i < 6; i++)
            destination[i] = (byte)(_value >> (40 - 8 * i));
    }

    /// <summary>The first 24 bits (MA-L block).</summary>
    public MacOui Oui => new((uint)(_value >> 24));

    /// <summary>The first 28 bits (MA-M block).</summary>
    public MacMaM MaM => new((uint)(_value >> 20));

    /// <summary>The first 36 bits (MA-S block).</summary>
    public MacMaS MaS => new(_value >> 12);

    /// <summary>Colon-separated uppercase hex, e.g. "00:50:56:A1:B2:C3".</summary>
    public override string ToString()
    {
        var bytes = new byte[6];
        CopyTo(bytes);
        return BitConverter.ToString(bytes).Replace('-', ':');
    }

    public bool Equals(MacAddress other) => _value == other._value;
    public override bool Equals(object obj) => obj is MacAddress other && Equals(other);
    public override int GetHashCode() => _value.GetHashCode();
    public static bool operator ==(MacAddress left, MacAddress right) => left.Equals(right);
    public static bool operator !=(MacAddress left, MacAddress right) => !left.Equals(right);
}

/// <summary>A 28-bit MA-M block prefix (the first 3.5 bytes of a MAC address).</summary>
public readonly record struct MacMaM
{
    public MacMaM(uint value) => Value = value & 0x0FFF_FFFF;
    public uint Value { get; }
}

/// <summary>A 36-bit MA-S block prefix (the first 4.5 bytes of a MAC address).</summary>
public readonly record struct MacMaS
{
    public MacMaS(ulong value) => Value = value & 0xF_FFFF_FFFF;
    public ulong Value { get; }
}
