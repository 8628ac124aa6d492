/*
 * Static helpers that turn raw Unix command output into typed values. Text is first cleaned up:
 * noise phrases and blank runs are removed, or the output is cut down to its XML lines or its
 * outer JSON object. Single values are then pulled out by key from the lines of that output. Dates
 * are read from a culture-parsed text, a Unix seconds count, or a text stripped of time zone
 * abbreviations. AllIndexesOf and SplitAt work as a pair: the index list from the first, passed to
 * the second, cuts a text into pieces that each start at an occurrence of the searched value.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using Miletra.Discovery.Common.Extensions;
using Miletra.IT.Sensor.Common.Constants;
using Miletra.IT.Sensor.Unix.Exceptions;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Utility;

public static partial class ParsingUtility
{
    /// <summary>
    /// The epoch base for seconds timestamps; it is created with UTC kind, so adding seconds keeps
    /// it UTC.
    /// </summary>
    private static readonly DateTime S_UNIX_EPOCH = new(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    /// <summary>
    /// Scans the lines in order and returns the trimmed text after the first line that matches key,
    /// or after a later matching line when numberOfMatchesToSkip is set. It returns null when
    /// nothing qualifies.
    /// </summary>
    public static string? FindValue(IEnumerable<string> list, string key, char delimiter = ':', int numberOfMatchesToSkip = 0, bool skipFirstLine = false)
    {
        // Trimming lets a key be passed with or without its delimiter, so "Size:" and "Size"
        // produce the same pattern.
        var regExMatchOption = key.TrimEnd(delimiter);

        var pattern = $"{Regex.Escape(regExMatchOption)}{S_REGEX_UNTIL_DELIMITER}{delimiter}";
        // Matching ignores case, and each Match call is limited to three seconds.
        var regex = new Regex(
			pattern: pattern,
			options: RegexOptions.IgnoreCase,
			matchTimeout: TimeSpan.FromSeconds(3));

        foreach (var line in list)
        {
            // The flag is a by-value parameter, so resetting it only affects this loop; it drops
            // one leading line, such as a header.
            if (skipFirstLine)
            {
                skipFirstLine = false;
                continue;
            }

        	Match match = regex.Match(line);
        	if (match.Success)
	        {
		        try
		        {
			        // With numberOfMatchesToSkip set to 2, the first two matching lines are passed
			        // over and the third is used.
			        if (numberOfMatchesToSkip <= 0)
			        {
				        // The value is everything after the end of the match. When a line with a
				        // single colon matches, this is the text after that colon, trimmed.
				        return line[(match.Index + match.Length)..].Trim();
			        }

			        numberOfMatchesToSkip--;
		        }
		        catch
		        {
					// ignored
		        }
	        }
        }

        // Reached when no line matches or there are fewer matches than numberOfMatchesToSkip + 1,
        // so callers must handle null.
        return null;
    }

    public static string RemoveJunk(string text)
    {
        // Null and empty input both come back as an empty string, never null.
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }

        text = text.Replace(S_COMMAND_NOT_FOUND, string.Empty);
        text = text.Replace(SKIP_SECTION, string.Empty);
        text = text.Replace(CONFIG_FILE, string.Empty);
        text = text.Replace(UNRECOGNISED_MODULE, string.Empty);
        text = text.Replace(CAPABILITIES_SUMMARY, string.Empty);
        text = text.Replace(NOTO_FILTER_IS_NAME_OR_LIST, string.Empty);
        text = text.Replace(WARNING, string.Empty);
        text = text.Replace(WARNING_INVALID_VALUE, string.Empty);
        // The replacement repeats until no DOUBLE_NEW_LINES occurrence is left, because one
        // Replace pass can leave new occurrences behind in longer runs.
        while (text.Contains(DOUBLE_NEW_LINES))
        {
            text = text.Replace(DOUBLE_NEW_LINES, S_SINGLE_NEW_LINES);
        }

        return text.Trim();
    }

    /// <summary>
    /// Uses reflection on the compile-time type T, not the runtime type. It checks only public
    /// string properties and returns true when T has none.
    /// </summary>
    public static bool AreAllStringPropertiesNullOrWhiteSpace<T>(this T obj)
    {
        return typeof(T).GetProperties()
            .Where(p => p.PropertyType == typeof(string))
            .All(p => string.IsNullOrWhiteSpace((string)p.GetValue(obj)!));
    }

    public static string CleanupCommandResultToProperXml(string commandResult)
    {
        // Keeps only the lines whose first non-blank character is '<' and rejoins them with the
        // platform newline.
        var lines = commandResult.Split('\n').Where(line => line.TrimStart().StartsWith('<'));
        return string.Join(Environment.NewLine, lines).Trim();
    }

    /// <summary>
    /// Cuts the output down to the span from the first '{' to the last '}' and checks that this
    /// span parses as JSON. For example, in "abc{"a":1}xyz" the first brace is at 3, the remaining
    /// text has length 10 with its last '}' at 6, so 10 - 1 - 6 = 3 trailing characters are removed
    /// and {"a":1} is returned.
    /// </summary>
    public static string CleanupCommandResultToProperJson(string commandResult)
    {
        try
        {
            var firstBracketIndex = commandResult.IndexOf('{');
            var json = commandResult.Remove(0, firstBracketIndex);

            var lastBracketIndex = json.LastIndexOf('}');
            var rubbishAfterBracket = json.Length - 1 - lastBracketIndex;
            var result = json.Remove(lastBracketIndex + 1, rubbishAfterBracket);
            // The parse is used only for validation; invalid JSON throws here.
            System.Text.Json.JsonDocument.Parse(result);
            return result;
        }
        catch (Exception ex)
        {
            // Every failure is reported as this one exception type. That includes a missing '{',
            // where IndexOf returns -1 and Remove throws, and a missing '}', where everything is
            // removed and parsing the empty text fails.
            throw new UnixInvalidOutputFormatException($"Failed to parse command output to JSON. {ex.GetInnermostExceptionMessage()}");
        }
    }

    /// <summary>
    /// Tries three readings in order: a culture-aware date parse, a whole-number seconds timestamp,
    /// and then a retry after removing known time zone abbreviations. It returns null when all of
    /// them fail.
    /// </summary>
    public static DateTime? ConvertStringToDateTime(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return null;
        }

        if (DateTime.TryParse(value, out var res))
        {
            return res.SetKind(DateTimeKind.Utc);
        }

        // A text of digits such as "86400" becomes one day after the epoch, while "0" or a
        // negative number yields null.
        if (long.TryParse(value, out var secondsTimestamp))
        {
            var date = DateTimeFromSecondsTimestamp(secondsTimestamp);
            return date is null ? null : date.Value.SetKind(DateTimeKind.Utc);
        }

        var startValue = value;
        // Only space-separated tokens found in TimeZoneAbbreviations are removed, and Replace
        // removes every occurrence of each such token.
        value = value.Split(' ')
                    .Where(Miletra.IT.Sensor.Common.Constants.TimeZoneInfo.TimeZoneAbbreviations.Contains)
                    .Aggregate(value, (current, timeZoneAbbr) => current.Replace(timeZoneAbbr, string.Empty));

        // The method recurses only when something was removed. This stops the recursion once no
        // abbreviation is left.
        if (!startValue.Equals(value))
        {
            var date = ConvertStringToDateTime(value);
            return date is null ? null : date.Value.SetKind(DateTimeKind.Utc);
        }

        return null;
    }

    public static DateTime? DateTimeFromSecondsTimestamp(long secondsTimestamp)
    {
        // Zero and negative counts give null rather than the epoch or earlier.
        if (secondsTimestamp > 0)
        {
            var dateTime = S_UNIX_EPOCH.AddSeconds(secondsTimestamp);
            return dateTime.SetKind(DateTimeKind.Utc);
        }

        return null;
    }

    /// <summary>
    /// Returns the start of each non-overlapping, case-insensitive occurrence. For example,
    /// "abcABCabc" searched for "abc" gives [0, 3, 6], and "aaaa" searched for "aa" gives [0, 2].
    /// An empty value throws instead of looping forever.
    /// </summary>
    public static List<int> AllIndexesOf(string str, string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new ArgumentException(S_THE_VALUE_CANNOT_BE_NULL_OR_EMPTY, nameof(value));
        }

        var indexes = new List<int>();

        var index = 0;
        while (true)
        {
            index = str.IndexOf(value, index, StringComparison.InvariantCultureIgnoreCase);
            if (index == -1)
            {
                break;
            }
            
            indexes.Add(index);
            // Jumping past the whole match is what makes the occurrences non-overlapping.
            index += value.Length;
        }

        return indexes;
    }

    /// <summary>
    /// Cuts source at each index, so the number of pieces is the number of distinct indexes plus
    /// one. For example, "abcdef" with [4, 2, 2] gives "ab", "cd" and "ef", and an index of 0 gives
    /// an empty first piece.
    /// </summary>
    public static List<string> SplitAt(string source, List<int> index)
    {
        // Sorting and de-duplicating stop repeated indexes from adding empty pieces and stop
        // unordered indexes from producing reversed ranges, which would throw.
        index = index.Distinct().OrderBy(x => x).ToList();
        var output = new List<string>();

        int prevPos = 0;
        var i = 0;
        while (i < index.Count)
        {
            output.Add(source[prevPos..index[i]]);
            prevPos = index[i++];
        }

        // The last piece runs from the final index to the end of the text.
        output.Add(source[prevPos..]);

        return output;
    }
}
