/*
 * Checks that a key is non-blank, at most 1024 UTF-8 bytes long, and made of lowercase
 * alphanumeric runs joined by single separators.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Miletra.Discovery.Api.Contracts.Syncer;

public static partial class S3KeyValidator
{
    // Safe characters: lowercase letters, digits, hyphen, period, underscore, forward slash
    [GeneratedRegex(@"^[a-z0-9]+([/_\-\.][a-z0-9]+)*$", RegexOptions.Compiled)]
    private static partial Regex S3ObjectKeyRegex();
    
    private static readonly Regex SafeKeyRegex = S3ObjectKeyRegex();

    public static bool IsValid(string key)
    {
        if (string.IsNullOrWhiteSpace(key))
        {
            return false;
        }

        // The regex admits only ASCII, so any passing key has a byte count equal to its length;
        // for example "scans/site-1.json" passes, while "a//b" and "Scan.txt" fail.
        return Encoding.UTF8.GetByteCount(key) <= 1024 &&
               SafeKeyRegex.IsMatch(key);
    }
}
