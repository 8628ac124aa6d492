/*
 * Decides whether MAC address strings are blacklisted: a malformed address, one of two hardcoded
 * ranges, or any stored rule counts as a match. ProcessPattern sorts each pattern into the exact,
 * prefix, suffix or wildcard-regex bucket of a FilterRuleSet. The constructor and Reset fill a set
 * from GetDefaultPatterns, and AddCustomPatterns extends it. Writers build a new set under a lock
 * and publish it by swapping a volatile reference, while IsMatch reads a single snapshot without
 * locking, so a check never sees a half-built set.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Miletra.Lookups.MacBlackList;

public class MacAddressBlackListFilter : IMacAddressBlackListFilter
{
    private readonly ILogger<MacAddressBlackListFilter> _logger;
    /// <summary>
    /// Bounds every compiled wildcard regex; a longer match throws RegexMatchTimeoutException,
    /// which MatchPattern logs and treats as no match for that pattern.
    /// </summary>
    private static readonly TimeSpan s_patternMatchingTimeout = TimeSpan.FromMilliseconds(500);

    /// <summary>
    /// Holds the current rule set, which is replaced whole and never changed after it is assigned
    /// here; volatile lets readers on other threads see a newly assigned set without taking _lock.
    /// </summary>
    private volatile FilterRuleSet _macAddressBlackList;
    /// <summary>
    /// Serializes writers, so two concurrent AddCustomPatterns calls cannot both copy the same old
    /// set and lose each other's additions.
    /// </summary>
    private readonly object _lock = new();

    /// <summary>
    /// Builds the default set in a local and assigns it once at the end, so the field never holds a
    /// partly filled set; no lock is needed because no other thread can reach the instance yet.
    /// </summary>
    public MacAddressBlackListFilter(ILogger<MacAddressBlackListFilter> logger)
    {
        _logger = logger;
        _logger.LogDebug("Loading MAC address blacklist");
        var initialBlacklist = new FilterRuleSet();
        foreach (var block in GetDefaultPatterns())
        {
            ProcessPattern(block, initialBlacklist);
        }
        _macAddressBlackList = initialBlacklist;
    }

    /// <summary>
    /// Replaces the rules with the defaults alone, dropping every pattern AddCustomPatterns added.
    /// </summary>
    public void Reset()
    {
        _logger.LogDebug("Resetting MAC address blacklist");
        var newBlacklist = new FilterRuleSet();

        // Building inside the lock stops a concurrent AddCustomPatterns from copying the old set
        // and then overwriting this reset.
        lock (_lock)
        {
            foreach (var block in GetDefaultPatterns())
            {
                ProcessPattern(block, newBlacklist);
            }
            _macAddressBlackList = newBlacklist;
        }
    }

    /// <summary>
    /// Copy-on-write: copies the current set, adds to the copy, then swaps it in. Invalid entries
    /// are logged and skipped rather than rejected, and a null element is skipped as whitespace.
    /// </summary>
    public void AddCustomPatterns(IEnumerable<string> patterns)
    {
        ArgumentNullException.ThrowIfNull(patterns);

        lock (_lock)
        {
            var newBlacklist = new FilterRuleSet(_macAddressBlackList);

            foreach (var block in patterns)
            {
                ProcessPattern(block, newBlacklist);
            }
            _macAddressBlackList = newBlacklist;
        }
    }

    private void ProcessPattern(string rawPattern, FilterRuleSet blacklist)
    {
        if (string.IsNullOrWhiteSpace(rawPattern))
        {
            _logger.LogWarning("Whitespace as pattern");
            return;
        }
        // 17 is the length IsMatch requires of an address, such as "00:50:f1:00:00:00", so a
        // longer pattern is dropped with a warning.
        if (rawPattern.Length > 17)
        {
            _logger.LogWarning("Too long pattern for MAC address {Pattern}", rawPattern);
            return;
        }

        // Check for pattern as is
        if (!rawPattern.Contains('.'))
        {
            // A pattern without '.' is stored as literal text even if it holds '*', so "a2*:*"
            // matches only an address equal to that string, ignoring case.
            blacklist.AddExact(rawPattern);
            return;
        }

        // Do something faster for prefix and postfix matches.
        if (rawPattern.EndsWith('.'))
        {
            // Strips trailing dots and colons, so a pattern like "a2:54:." becomes the prefix
            // "a2:54"; if nothing remains or a '.' is still inside, the pattern falls through to
            // the regex bucket.
            var prefixPattern = rawPattern.TrimEnd(['.', ':']);
            // Cannot be empty or contains '.'
            if (prefixPattern.Length > 0 && !prefixPattern.Contains('.'))
            {
                blacklist.AddPrefix(prefixPattern);
                return;
            }
        }
        else if (rawPattern.StartsWith('.'))
        {
            // ".:50:f1:.*" trims to "50:f1:.*", which still holds a '.', so it is not taken as a
            // suffix and becomes a regex instead.
            var postfixPattern = rawPattern.TrimStart(['.', ':']);
            // Cannot be empty or contains '.'
            if (postfixPattern.Length > 0 && !postfixPattern.Contains('.'))
            {
                blacklist.AddSuffix(postfixPattern);
                return;
            }
        }
        // If not match to rules above, add as regex pattern if not added yet.
        if (!blacklist.GetRegexEntries().ContainsKey(rawPattern))
        {
            // Skips compiling a second Regex for a pattern already present, ignoring case, because
            // RegexOptions.Compiled makes each new regex costly.
            blacklist.AddRegex(rawPattern, PatternToRegex(rawPattern));
        }
    }

    /// <summary>
    /// Stops at the first blacklisted address; an empty sequence returns false.
    /// </summary>
    public bool IsMatch(IEnumerable<string> macAddresses)
    {
        return macAddresses.Any(IsMatch);
    }

    public bool IsMatch(string mac)
    {
        // Anything that is not 17 characters with exactly five colons is treated as blacklisted,
        // so null, empty and dash-separated forms all return true.
        if (string.IsNullOrWhiteSpace(mac) || mac.Length != 17 || mac.Count(b => b == ':') != 5)
        {
            return true;
        }
        if (mac.StartsWith("00:50:F2", StringComparison.OrdinalIgnoreCase))
        {
            // Parses characters 9–10, the fourth octet, as hex: "00:50:F2:8F:…" gives 143 and
            // matches outright, while "00:50:F2:90:…" gives 144 and goes on to the stored rules.
            // Non-hex characters there make Convert throw FormatException.
            if (Convert.ToUInt32($"0x{mac.AsSpan(9, 2)}", 16) < 144)
            {
                return true;
            }
            return MatchPattern(mac);
        }
        // Otherwise the address matches if its second character is 2, 6, 7, 8, A or C in either
        // case, so "02:…" and "1a:…" return true but "00:…" does not.
        if ("2678AC".Contains(mac[1], StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }
        return MatchPattern(mac);
    }

    private bool MatchPattern(string mac)
    {
        // Reads the field once, so every check below uses the same set even if a writer swaps it
        // in the meantime.
        var blacklist = _macAddressBlackList;
        // check exact match
        if (blacklist.GetExactEntries().Contains(mac))
        {
            return true;
        }
        // check prefix match
        foreach (var prefix in blacklist.GetPrefixEntries())
        {
            // The exact check is a hash lookup that ignores case through the set's comparer, while
            // prefixes, suffixes and regexes are scanned one by one, ignoring case.
            if (mac.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }
        // check postfix match
        foreach (var postfix in blacklist.GetSuffixEntries())
        {
            if (mac.EndsWith(postfix, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }
        // check regex patterns
        foreach (var pattern in blacklist.GetRegexEntries().Values)
        {
            try
            {
                if (pattern.IsMatch(mac))
                {
                    return true;
                }
            }
            catch (RegexMatchTimeoutException ex)
            {
                // The timed-out pattern counts as no match, and the remaining patterns are still
                // tried.
                _logger.LogWarning(ex, "Possible ReDoS attack by Mac {Mac} and pattern: {Pattern}", mac, pattern.ToString());
                continue;
            }
        }

        // no matches
        return false;
    }

    /// <summary>
    /// Escapes the whole pattern, turns each escaped '*' back into '.*' and anchors both ends, so
    /// '*' matches any run of characters and every other character, '.' and '?' included, is
    /// literal. For example, "05d82a.*" becomes "^05d82a\..*$".
    /// </summary>
    private static Regex PatternToRegex(string pattern)
    {
        var regexString = "^" + Regex.Escape(pattern).Replace(@"\*", ".*") + "$";
        return new(regexString, RegexOptions.IgnoreCase | RegexOptions.Compiled, s_patternMatchingTimeout);
    }

    /// <summary>
    /// Yielded lazily, so the constructor and each Reset walk the list again; repeated entries
    /// collapse into one in the case-insensitive buckets.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal static IEnumerable<string> GetDefaultPatterns()
    {
        yield return "00:50:f1";
        yield return "00:50:f1*";
        yield return "00:50:f1:.*";
        yield return ":50:f1:.*";
        yield return ".:50:f1:.*";
        yield return "*:50:f?:.*";
        yield return "..:50:..:.*";
        yield return "05d82a*";
        yield return "05d82a:*";
        yield return "05d82a:*";
        yield return "05d82a.*";
        yield return "05d82a:.*";
        yield return "05d82a.*:*";
        yield return "05d82a*:*";
        yield return "05d82a*:**:**:*";
        yield return "05d82a.*:*";
        yield return "000000000000";
        yield return "52540e000000*";
        yield return "52540e000000*";
        yield return "52540e000000*";
        yield return ":::::::*";
        yield return "52540e000000";
        yield return "32791e853cca";
        yield return "020000000000";
        yield return "a4cf1219876a";
        yield return "001e062592e1";
        yield return "001dd8b7c0bf";
        yield return "001d925efb13";
        yield return "001e7d2a9ee2";
        yield return "0f76";
        yield return "0f77";
        yield return "cf76";
        yield return "cf76*";
        yield return "cf76*";
        yield return "0f76*";
        yield return "0F76";
        yield return "0005a5e6fed4";
        yield return "000e035dd0d8";
        yield return "00047510212b";
        yield return "00020eb7dc04";
        yield return "00201f43de69";
        yield return "020054741101";
        yield return "00e83c69a8f5";
        yield return "00e03b824592";
        yield return "00d0c9e0b416";
        yield return "00602f1eb64d";
        yield return "00e0d464c69c";
        yield return "00e03b824592";
        yield return "00a0c5cfbe97";
        yield return "00c03b7ac6b9";
        yield return "00d0c9e0b416";
        yield return "00da70d130f0";
        yield return "00a0d190c870";
        yield return "0080481820b2";
        yield return "00a0b0fe4063";
        yield return "00e03b824592";
        yield return "001003AA0520";
        yield return "08002b260768";
        yield return "00adca708033";
        yield return "0020aff49a67";
        yield return "3c97966c3eb7";
        yield return "0003937da611";
        yield return "0010dae006a6";
        yield return "0010dae006ab";
        yield return "0010dae006ab";
        yield return "0010dae006a6";
        yield return "0025908dc057";
        yield return "0025908e49b6";
        yield return "0025904f5b42";
        yield return "0025902cfaa0";
        yield return "207328";
        yield return "00509e567501";
        yield return "0020aff49a6e";
        yield return "0020aff49a69";
        yield return "0020aff49a69";
        yield return "0020aff49a68";
        yield return "0020aff49a67";
        yield return "00e0464cda2e";
        yield return "00e04b00017a";
        yield return "0020aff49a67";
        yield return "00e04b00017a";
        yield return "00208byff49a6e";
        yield return "00as20aff49a6e";
        yield return "00208bnnff49a6e";
        yield return "00208bhhff49a6e";
        yield return "00208bggff49a6e";
        yield return "00208b9849a6e";
        yield return "00208b98gg49a6e";
        yield return "00208b000049a6e";
        yield return "00208b0as049a6e";
        yield return "00208b0aasd49a6e";
        yield return "sa";
        yield return "FFFFFFFFFFFF";
        yield return "a2*:*";
        yield return ":a2:54:07*";
        yield return "a2*:*";
        yield return "a2*:*";
        yield return "a2:*";
        yield return "a2:*:*";
        yield return "a2*:*";
        yield return "a2*:*";
        yield return "a2*:*";
        yield return "a2*:*";
        yield return "a2:54:07*";
        yield return "a2:asd4:07*";
        yield return "a2:q4:07*";
        yield return "a2:a3S4:07*";
        yield return "a2:54:07301*";
        yield return "a2:54:0asd7*";
        yield return "a2:54:07aabaa*";
        yield return "a2:54:0**";
    }

    /// <summary>
    /// Holds the four rule buckets, each keyed without regard to case. A set is filled before it is
    /// published to _macAddressBlackList, and the getters return the live collections as read-only
    /// views.
    /// </summary>
    private sealed class FilterRuleSet
    {
        private readonly HashSet<string> _exactEntries;
        private readonly HashSet<string> _prefixEntries;
        private readonly HashSet<string> _suffixEntries;
        private readonly Dictionary<string, Regex> _regexEntries;

        public FilterRuleSet()
        {
            _exactEntries = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            _prefixEntries = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            _suffixEntries = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            _regexEntries = new Dictionary<string, Regex>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Copies each collection so the new set can be extended without touching the published
        /// one; the Regex objects are shared rather than compiled again.
        /// </summary>
        public FilterRuleSet(FilterRuleSet source)
        {
            _exactEntries = new HashSet<string>(source._exactEntries, StringComparer.OrdinalIgnoreCase);
            _prefixEntries = new HashSet<string>(source._prefixEntries, StringComparer.OrdinalIgnoreCase);
            _suffixEntries = new HashSet<string>(source._suffixEntries, StringComparer.OrdinalIgnoreCase);
            _regexEntries = new Dictionary<string, Regex>(source._regexEntries, StringComparer.OrdinalIgnoreCase);
        }

        public IReadOnlySet<string> GetExactEntries()
        {
            return _exactEntries;
        }

        public IReadOnlySet<string> GetPrefixEntries()
        {
            return _prefixEntries;
        }

        public IReadOnlySet<string> GetSuffixEntries()
        {
            return _suffixEntries;
        }

        public IReadOnlyDictionary<string, Regex> GetRegexEntries()
        {
            return _regexEntries;
        }

        public void AddExact(string pattern)
        {
            _exactEntries.Add(pattern);
        }

        public void AddPrefix(string pattern)
        {
            _prefixEntries.Add(pattern);
        }

        public void AddSuffix(string pattern)
        {
            _suffixEntries.Add(pattern);
        }

        /// <summary>
        /// TryAdd keeps the first Regex stored for a key and ignores later ones instead of throwing
        /// on a duplicate.
        /// </summary>
        public void AddRegex(string pattern, Regex regex)
        {
            _regexEntries.TryAdd(pattern, regex);
        }
    }
}
