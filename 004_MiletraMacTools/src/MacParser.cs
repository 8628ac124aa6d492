using System.Runtime.CompilerServices;

namespace Miletra.MacTools;

internal static partial class MacParser
{
    /// <summary>
    /// These are the only characters treated as separators. Any other non-hex char fails the parse.
    /// </summary>
    private static readonly char[] Delimiters = [':', '-', '.', ' '];

    /// <summary>
    /// Parses a MAC address string into a byte array with validation
    /// </summary>
    internal static bool TryParseHexBytes(
        ReadOnlySpan<char> input,
        Span<byte> bytes,
        int expectedBytes,
        bool allowFlexibleFormat = true)
    {
        // The caller's buffer must hold expectedBytes bytes.
        if (bytes.Length < expectedBytes) return false;

        input = input.Trim();
        // Shortest accepted input is one digit per byte with no separators. For 3 bytes that is 3
        // chars.
        if (input.Length < expectedBytes) return false;

        // Optimization for exact length match (no delimiters)
        int exactLength = expectedBytes * 2;
        // With 2*expectedBytes chars the input is read as plain digits with no separators. For
        // example, "005056" gives 00 50 56.
        if (input.Length == exactLength)
            return TryParseHexString(input, bytes, expectedBytes);

        // Only the first separator kind seen is counted. "00:11-22" counts one, so mixed
        // separators miss the fast path.
        var (delimiterCount, delimiter) = CountDelimiters(input);

        // Fast path for standard formats
        if (delimiterCount == expectedBytes - 1 && delimiter.HasValue)
            return TryParseDelimitedString(input, delimiter.Value, bytes, expectedBytes);

        // A strict caller (allowFlexibleFormat false) gets false here for anything not plain or
        // evenly delimited.
        return allowFlexibleFormat &&
               TryParseFlexibleFormat(input, bytes, expectedBytes);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static (int count, char? delimiter) CountDelimiters(ReadOnlySpan<char> input)
    {
        int count = 0;
        char? delimiter = null;

        // Other delimiter kinds are skipped, but the first kind found stays fixed.
        foreach (char c in input)
        {
            if (IsValidDelimiter(c))
            {
                delimiter ??= c;
                if (c == delimiter) count++;
            }
        }

        return (count, delimiter);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static bool TryParseHexString(
        ReadOnlySpan<char> input,
        Span<byte> bytes,
        int expectedBytes)
    {
        for (int i = 0; i < expectedBytes; i++)
        {
            // Each byte comes from two consecutive chars. The caller guarantees the input is
            // exactly 2*expectedBytes long.
            if (!TryParseHexByte(input.Slice(i * 2, 2), out bytes[i]))
                return false;
        }
        return true;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static bool TryParseDelimitedString(
        ReadOnlySpan<char> input,
        char delimiter,
        Span<byte> bytes,
        int expectedBytes)
    {
        var remaining = input;

        for (int i = 0; i < expectedBytes; i++)
        {
            int idx = remaining.IndexOf(delimiter);
            // The last byte has no delimiter after it, so it takes the whole remainder.
            var segment = idx >= 0 ? remaining[..idx] : remaining;

            // Every segment, including the last, must be 1-2 chars. "1:2:345" fails here.
            if (segment.Length > 2 || segment.Length == 0)
                return false;

            if (!TryParseHexByte(segment, out bytes[i]))
                return false;

            if (i < expectedBytes - 1)
            {
                // A delimiter is missing before the final byte, so there are too few segments.
                if (idx < 0) return false;
                remaining = remaining[(idx + 1)..];
            }
        }

        return true;
    }

    /// <summary>
    /// Parses in-between format where all segments are delimited (e.g. "1:2:3" or "1234:0000")
    /// </summary>
    private static bool TryParseAsDelimitedFormat(
        ReadOnlySpan<char> input,
        Span<byte> bytes,
        int expectedBytes)
    {
        // Any of the four separators counts toward this total, but only the first kind seen.
        if (CountDelimiters(input).count != expectedBytes - 1)
            return false;

        int byteIndex = 0;
        int startIndex = 0;

        // The loop runs to input.Length inclusive so the final segment is flushed with no trailing
        // delimiter.
        for (int i = 0; i <= input.Length; i++)
        {
            if (i == input.Length || IsValidDelimiter(input[i]))
            {
                if (byteIndex >= expectedBytes)
                    return false;

                var segment = input.Slice(startIndex, i - startIndex);
                // An empty segment becomes zero. "1::3" gives 01 00 03.
                if (segment.Length == 0)
                    bytes[byteIndex] = 0;
                else if (!TryParseHexByte(segment, out bytes[byteIndex]))
                    return false;

                byteIndex++;
                startIndex = i + 1;
            }
        }

        // This catches input that ends before enough segments were read.
        return byteIndex == expectedBytes;
    }

    /// <summary>
    /// Parses each segment with either a single or a double hex char
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static bool TryParseHexByte(ReadOnlySpan<char> input, out byte result)
    {
        result = 0;

        // A single digit is the low nibble. "A" gives 0x0A, not 0xA0.
        if (input.Length == 1 && TryParseHexChar(input[0], out int single))
        {
            result = (byte)single;
            return true;
        }

        if (input.Length == 2 &&
            TryParseHexChar(input[0], out int high) &&
            TryParseHexChar(input[1], out int low))
        {
            // For example, '5' and 'A' give (5 << 4) | 10 = 0x5A.
            result = (byte)((high << 4) | low);
            return true;
        }

        return false;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static bool IsValidDelimiter(char c) => Delimiters.Contains(c);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static bool TryParseHexChar(char c, out int result)
    {
        if (c is >= '0' and <= '9')
        {
            result = c - '0';
            return true;
        }

        if (c is >= 'A' and <= 'F')
        {
            result = c - 'A' + 10;
            return true;
        }

        if (c is >= 'a' and <= 'f')
        {
            result = c - 'a' + 10;
            return true;
        }

        result = 0;
        return false;
    }

    private static bool TryParseDelimitedSegments(
        ReadOnlySpan<char> input,
        Span<byte> bytes,
        int expectedSegments,
        bool allowFlexibleFormat)
    {
        // Only proceed if flexible parsing is allowed and there is room for the required bytes.
        if (!allowFlexibleFormat || bytes.Length < expectedSegments)
            return false;

        // Ensure the input has the right number of delimiters.
        if (CountDelimiters(input).count != expectedSegments - 1)
            return false;

        // Find the last delimiter; if not found or at the very beginning, fail.
        int lastDelimiterIndex = input.LastIndexOfAny(Delimiters);
        // Index 0 means an empty left part, so it is rejected along with no delimiter.
        if (lastDelimiterIndex <= 0)
            return false;

        // Split the input at the last delimiter.
        var leftPart = input[..lastDelimiterIndex];
        // The left part is not trimmed here. TryParseHexBytes trims it.
        var rightPart = input[(lastDelimiterIndex + 1)..].Trim();

        // First, try to parse the left part using existing split logic.
        if (!TryParseHexBytes(leftPart, bytes, expectedSegments - 1, allowFlexibleFormat))
            return false;

        // Then, parse the right part as a single hex byte.
        // It can be written with one or two characters; if only one character, treat it as the high nibble.
        if (!TryParseHexByte(rightPart, out byte lastByte))
            return false;

        // A one-char last segment is read as the high nibble, unlike TryParseHexByte. "00:11:2"
        // gives 00 11 20.
        if (rightPart.Length == 1)
            lastByte <<= 4;

        bytes[expectedSegments - 1] = lastByte;
        return true;
    }

    /// <summary>
    /// Parses a MAC address with optional '/' suffix format
    /// </summary>
    internal static bool TryParseMacBlock(
        ReadOnlySpan<char> input,
        Span<byte> bytes,
        int expectedBytes,
        string expectedSuffix,
        bool allowFlexibleFormat)
    {
        // The bytes are written only on success paths. A false result may still leave partial
        // bytes.
        if (bytes.Length < expectedBytes) return false;

        // Trim whitespace first.
        input = input.Trim();

        // Handle slash-suffix format.
        int slashIdx = input.IndexOf('/');
        if (slashIdx >= 0)
        {
            var suffix = input[(slashIdx + 1)..].Trim();
            // The suffix must match expectedSuffix exactly and is case sensitive. An empty suffix,
            // as in "00:11:22/", is accepted.
            if (suffix.Length > 0 && !suffix.SequenceEqual(expectedSuffix))
                return false;
            // Everything after the slash is dropped before the hex digits are counted.
            input = input[..slashIdx].TrimEnd();
        }

        // --- Branch by the number of hex digits in the input.
        int hexDigitCount = 0;
        // Separators and any other chars are not counted.
        foreach (char c in input)
            if (char.IsAsciiHexDigit(c))
                hexDigitCount++;

        // The delimited-segments reading is tried before the digit-count branches. It is skipped
        // when allowFlexibleFormat is false.
        if (TryParseDelimitedSegments(input, bytes, expectedBytes, allowFlexibleFormat))
            return true;

        // 1. Existing slash-suffix logic for 11 hex digits.
        int expectedLength = expectedBytes * 2 - 1;
        // One digit short means the last byte has only its high nibble. For 3 bytes, "00112" gives
        // 00 11 20.
        if (hexDigitCount == expectedLength)
        {
            int seen = 0;
            int targetIndex = -1;
            for (int i = 0; i < input.Length; i++)
            {
                if (char.IsAsciiHexDigit(input[i]))
                {
                    seen++;
                    // This finds the position of the final hex digit, so everything before it
                    // parses as the leading bytes.
                    if (seen == expectedLength)
                    {
                        targetIndex = i;
                        break;
                    }
                }
            }
            if (targetIndex >= 0 &&
                TryParseHexBytes(input[..targetIndex], bytes, expectedBytes - 1, allowFlexibleFormat) &&
                TryParseHexChar(input[targetIndex], out int lastNibble))
            {
                // The lone last digit fills the high nibble and the low nibble is zero.
                bytes[expectedBytes - 1] = (byte)(lastNibble << 4);
                return true;
            }
        }
        // 2. Missing '/' suffix: exactly 2*expectedBytes hex digits.
        else if (hexDigitCount == expectedBytes * 2)
        {
            // The full count of digits parses normally, with no suffix needed.
            return TryParseHexBytes(input, bytes, expectedBytes, allowFlexibleFormat);
        }
        // 3. Full MAC address: exactly 12 hex digits.
        else if (hexDigitCount == 12)
        {
            // Twelve digits are a whole MAC address. It is parsed as six bytes and only the
            // leading expectedBytes are kept, so "00:50:56:A1:B2:C3" gives 00 50 56 for an OUI.
            // This branch is never reached when expectedBytes is 6, because the branch above takes
            // 12 digits first.
            Span<byte> fullBytes = stackalloc byte[6];
            if (TryParseHexBytes(input, fullBytes, 6, allowFlexibleFormat))
            {
                fullBytes.Slice(0, expectedBytes).CopyTo(bytes);
                return true;
            }
        }
        // 4. Otherwise.
        return false;
    }
}
