using System.Buffers;
using System.Runtime.CompilerServices;

namespace Miletra.MacTools;

/// <summary>
/// Lightweight, allocation-free readonly value type representing a MAC address Organizationally Unique Identifier (OUI),
/// the first 3 bytes of a MAC address that identifies the manufacturer.
/// </summary>
public readonly struct MacOui(byte byte0, byte byte1, byte byte2) : IEquatable<MacOui>
{
    /// <summary>
    /// Packs the three bytes big-endian into the low 24 bits, so 00:50:56 becomes 0x005056. The top
    /// 8 bits are always zero.
    /// </summary>
    private readonly uint _value = (uint)byte0 << 16 | (uint)byte1 << 8 | byte2;

    /// <summary>
    /// This is the default struct with value 0, so it equals a parsed "00:00:00".
    /// </summary>
    public static MacOui None => default;

    /// <summary>
    /// Initializes a new MacOui from a byte span.
    /// </summary>
    /// <param name="bytes">Must be exactly 3 bytes.</param>
    /// <exception cref="ArgumentException">Thrown when bytes length is not 3.</exception>
    public MacOui(ReadOnlySpan<byte> bytes)
        : this(bytes.Length == 3 ? bytes[0] : throw new ArgumentException("OUI must be exactly 3 bytes.", nameof(bytes)),
               bytes[1],
               bytes[2])
    {
    }

    /// <summary>
    /// Initializes a new MacOui from a uint value.
    /// </summary>
    /// <param name="value">The OUI value as a 24-bit unsigned integer.</param>
    public MacOui(uint value) : this((byte)(value >> 16), (byte)(value >> 8), (byte)value) { }

    /// <summary>
    /// Gets the byte at the specified index (0-2).
    /// </summary>
    /// <param name="index">Index must be 0, 1, or 2.</param>
    /// <exception cref="IndexOutOfRangeException">Thrown when index is out of range.</exception>
    public byte this[int index] => index switch
    {
        0 => (byte)(_value >> 16),
        1 => (byte)(_value >> 8),
        2 => (byte)_value,
        _ => throw new IndexOutOfRangeException("Invalid OUI byte index.")
    };

    /// <summary>
    /// Gets the OUI as a uint value.
    /// </summary>
    public uint Value => _value;

    /// <summary>
    /// Converts the OUI to a byte array.
    /// </summary>
    public byte[] ToByteArray() => [(byte)(_value >> 16), (byte)(_value >> 8), (byte)_value];

    /// <summary>
    /// Copies the OUI bytes to the specified destination.
    /// </summary>
    /// <param name="destination">Destination span, must be at least 3 bytes.</param>
    /// <exception cref="ArgumentException">Thrown when destination span is too small.</exception>
    public void CopyTo(Span<byte> destination)
    {
        // Checks the length before any write, so a short span is never partly filled.
        if (destination.Length < 3)
            throw new ArgumentException("Destination span must be at least 3 bytes.", nameof(destination));

        destination[0] = (byte)(_value >> 16);
        destination[1] = (byte)(_value >> 8);
        destination[2] = (byte)_value;
    }

    /// <summary>
    /// Returns the OUI as a string in hexadecimal format (XX:XX:XX).
    /// </summary>
    public override string ToString() => string.Create(8, _value, static (span, value) =>
    {
        var byte0 = (byte)(value >> 16);
        var byte1 = (byte)(value >> 8);
        var byte2 = (byte)value;

        WriteHex(span, 0, byte0);
        span[2] = ':';
        WriteHex(span, 3, byte1);
        span[5] = ':';
        WriteHex(span, 6, byte2);
    });

    /// <summary>
    /// Returns the OUI as a string with a custom delimiter (e.g., 'XX-XX-XX').
    /// </summary>
    /// <param name="delimiter">The delimiter to use between hex pairs.</param>
    public string ToString(char delimiter)
    {
        // Colon output is identical to the parameterless overload, so this reuses it.
        if (delimiter == ':')
            return ToString();

        // Fixed length of 8 is three hex pairs plus two one-char delimiters. The value and
        // delimiter go in as a tuple so the lambda stays static and captures nothing.
        return string.Create(8, (_value, delimiter), static (span, state) =>
        {
            var (value, delim) = state;
            var byte0 = (byte)(value >> 16);
            var byte1 = (byte)(value >> 8);
            var byte2 = (byte)value;

            WriteHex(span, 0, byte0);
            span[2] = delim;
            WriteHex(span, 3, byte1);
            span[5] = delim;
            WriteHex(span, 6, byte2);
        });
    }

    /// <summary>
    /// Returns the OUI as a string without delimiters (e.g., '5056A1').
    /// </summary>
    public string ToStringWithoutDelimiters() => string.Create(6, _value, static (span, value) =>
    {
        var byte0 = (byte)(value >> 16);
        var byte1 = (byte)(value >> 8);
        var byte2 = (byte)value;

        WriteHex(span, 0, byte0);
        WriteHex(span, 2, byte1);
        WriteHex(span, 4, byte2);
    });

    /// <summary>
    /// Writes exactly two chars, high nibble first, at offset and offset + 1.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void WriteHex(Span<char> span, int offset, byte value)
    {
        span[offset] = GetHexChar(value >> 4);
        span[offset + 1] = GetHexChar(value & 0x0F);
    }

    /// <summary>
    /// Output is uppercase only. For example, 10 gives 'A' and 15 gives 'F'. The input must be in
    /// the range 0-15.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static char GetHexChar(int value) => (char)(value < 10 ? '0' + value : 'A' + (value - 10));

    /// <summary>
    /// Parses a string representation of an OUI into a MacOui instance.
    /// </summary>
    /// <param name="input">The string to parse.</param>
    /// <param name="allowFlexibleFormat">Whether to allow flexible formats (e.g., without leading zeros).</param>
    /// <exception cref="ArgumentException">Thrown when the input is not a valid OUI format.</exception>
    public static MacOui Parse(ReadOnlySpan<char> input, bool allowFlexibleFormat = true)
        => TryParse(input, out var result, allowFlexibleFormat) ? result : throw new ArgumentException("Invalid OUI format.", nameof(input));

    /// <summary>
    /// Tries to parse a string representation of an OUI into a MacOui instance.
    /// </summary>
    /// <param name="input">The string to parse.</param>
    /// <param name="result">The resulting MacOui if parsing is successful.</param>
    /// <param name="allowFlexibleFormat">Whether to allow flexible formats (e.g., without leading zeros).</param>
    /// <returns>True if parsing is successful; otherwise, false.</returns>
    public static bool TryParse(ReadOnlySpan<char> input, out MacOui result, bool allowFlexibleFormat = true)
    {
        // On failure the out value is None (zero), never partial bytes.
        result = None;
        Span<byte> bytes = stackalloc byte[3];

        // Three bytes are required, with no suffix handling. Slash-suffix forms go through
        // TryParseMacBlock instead.
        if (!MacParser.TryParseHexBytes(input, bytes, 3, allowFlexibleFormat))
            return false;

        result = new MacOui(bytes);
        return true;
    }

    /// <summary>
    /// Equality and hashing use only the packed 24-bit value.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool Equals(MacOui other) => _value == other._value;

    public override bool Equals(object? obj) => obj is MacOui other && Equals(other);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(MacOui left, MacOui right) => left.Equals(right);

    public static bool operator !=(MacOui left, MacOui right) => !left.Equals(right);
}
