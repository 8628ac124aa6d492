/*
 * Supplies a generated regex that captures twelve leading lowercase hex digits as "mac".
 */
using System.Text.RegularExpressions;

internal static partial class DnsSdClientMulticastSocketRegexExtensions
{
    [GeneratedRegex(@"^(?<mac>[\da-f]{12}).*")]
    internal static partial Regex MacAddressRegex();
}
