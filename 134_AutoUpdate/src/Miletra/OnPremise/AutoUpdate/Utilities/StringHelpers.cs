/*
 * Small string utilities, mostly for building URLs. A scheme is added only when none is present,
 * and joined segments meet at exactly one slash.
 */
using System.Globalization;
using System.Text;

#nullable enable

namespace Miletra.OnPremise.AutoUpdate.Utilities
{
    internal static class StringHelpers
    {
        public static string EncodeBase64String(string text, Encoding encoding)
        {
            return Convert.ToBase64String(encoding.GetBytes(text));
        }

        public static bool EqualsIgnoreCase(string? a, string? b)
        {
            return string.Equals(a, b, StringComparison.InvariantCultureIgnoreCase);
        }

        public static string SetValidProtocolToUrl(this string url, bool useHttp = true)
        {
            // Blank input comes back untrimmed. Any other input comes back trimmed, whether or not
            // a scheme is added.
            if (string.IsNullOrWhiteSpace(url))
            {
                return url;
            }
            url = url.Trim();
            bool hasHttp = url.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase);
            bool hasHttps = url.StartsWith("https://", StringComparison.InvariantCultureIgnoreCase);
            if (!(hasHttp || hasHttps))
            {
                url = useHttp ? "http://" + url : "https://" + url;
            }
            return url;
        }

        public static string CombineUrlWithPaths(string baseUri, params string[] paths)
        {
            StringBuilder sb = new StringBuilder(baseUri);

            // baseUri must be non-empty, because its last character is read here.
            bool endsSlash = sb[^1] == '/';

            foreach (var path in paths)
            {
                // Blank segments are skipped entirely and add no slash.
                if (string.IsNullOrWhiteSpace(path))
                {
                    continue;
                }
                bool pathStartsSlash = path[0] == '/';

                // Keeps one slash at each join: "a/" + "/b" drops one slash and "a" + "b" inserts
                // one, so both give "a/b".
                if (endsSlash)
                {
                    if (pathStartsSlash)
                    {
                        sb.Remove(sb.Length - 1, 1);
                    }
                }
                else
                {
                    if (!pathStartsSlash)
                    {
                        sb.Append('/');
                    }
                }
                sb.Append(path);
                // Recomputed so the next segment's join sees whether this segment ended in a
                // slash.
                endsSlash = sb[^1] == '/';
            }

            return sb.ToString();
        }

        public static string AddSignToInputValue(this object input)
        {
            // Parses with invariant culture and any number style; text that is not a number comes
            // back unchanged.
            if (!double.TryParse(input.ToString(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out double doubleInput))
                return input.ToString();
            if (doubleInput >= 0)
            {
                // Zero counts as non-negative, so "0" becomes "+0". The original text is kept
                // instead of the parsed value, so "1.50" gives "+1.50".
                return $"+{input}";
            }
            return input.ToString();
        }
    }
}
