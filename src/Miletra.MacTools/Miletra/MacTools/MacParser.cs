namespace Miletra.MacTools;

internal static partial class MacParser
{
    /// <summary>
    /// Forms the strict paths leave: hex groups of even length between any of the separators, mixed or
    /// grouped ("0050.56a1.b2c3", "00:11-22"), read as one digit string; else every segment a byte
    /// of one or two digits ("1::3").
    /// </summary>
    private static bool TryParseFlexibleFormat(ReadOnlySpan<char> input, Span<byte> bytes, int expectedBytes)
    {
        Span<char> digits = stackalloc char[expectedBytes * 2];
        int count = 0, group = 0;
        var evenGroups = true;
        foreach (var c in input)
        {
            if (IsValidDelimiter(c))
            {
                evenGroups &= group % 2 == 0;
                group = 0;
            }
            else if (!TryParseHexChar(c, out _) || count == digits.Length)
                return TryParseAsDelimitedFormat(input, bytes, expectedBytes);
            else
            {
                digits[count++] = c;
                group++;
            }
        }
        evenGroups &= group % 2 == 0;

        return evenGroups && count == digits.Length
            ? TryParseHexString(digits, bytes, expectedBytes)
            : TryParseAsDelimitedFormat(input, bytes, expectedBytes);
    }
}
