/*
 * Prepares strings for storage by stripping trailing NUL, CR and LF, then truncating to an
 * optional maximum length.
 */
using System.Collections.Concurrent;
using System.Linq.Expressions;

namespace Miletra.EF.Toolkit;

internal static class StringTrimHelper
{
    internal static readonly char[] TrimChars = ['\0', '\r', '\n'];

    internal static string TrimForStore(string value, int? maxLength)
    {
        var trimmed = value.TrimEnd(TrimChars);
        // For example, "abcd\n" with maxLength 3 becomes "abcd", then "abc".
        if (maxLength is { } maxLen && trimmed.Length > maxLen)
        {
            trimmed = trimmed[..maxLen];
        }

        return trimmed;
    }
}
