using System.Globalization;
using System.Text.RegularExpressions;

/// <summary>
/// Missing helper of 111's pre-generated regex classes (GeneratedRegex.g6/g7.cs): the regex source generator's
/// shared utilities (default match timeout, \w test, search for the first character a match can start with).
/// </summary>
internal static class RegexHelpers
{
    internal static readonly TimeSpan MatchTimeout =
        AppContext.GetData("REGEX_DEFAULT_MATCH_TIMEOUT") is TimeSpan timeout ? timeout : Regex.InfiniteMatchTimeout;

    internal static readonly bool UseTimeoutCheck = MatchTimeout != Regex.InfiniteMatchTimeout;

    /// <summary>The \w class: letters, digits, connector punctuation, non-spacing and spacing marks, ZWJ/ZWNJ.</summary>
    internal static bool IsWordChar(char ch)
    {
        if (ch == '\u200D' || ch == '\u200C')
            return true;
        return CharUnicodeInfo.GetUnicodeCategory(ch) switch
        {
            UnicodeCategory.UppercaseLetter or UnicodeCategory.LowercaseLetter or UnicodeCategory.TitlecaseLetter
                or UnicodeCategory.ModifierLetter or UnicodeCategory.OtherLetter or UnicodeCategory.NonSpacingMark
                or UnicodeCategory.SpacingCombiningMark or UnicodeCategory.DecimalDigitNumber
                or UnicodeCategory.ConnectorPunctuation => true,
            _ => false,
        };
    }

    /// <summary>Index of the first character an IPv4 token (\d{1,3}...) can start with: the first digit, or -1.</summary>
    internal static int FindFirstTokenChar(ReadOnlySpan<char> span)
    {
        for (int i = 0; i < span.Length; i++)
        {
            if (char.IsDigit(span[i]))
                return i;
        }
        return -1;
    }
}
