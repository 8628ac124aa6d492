// Stands in for the obfuscator's string table of 111 (ResourceStrings, absent with its encrypted resource).
// The hidden texts are command names/arguments, regex patterns and log messages of the command-line ARP path; no text
// is put back: each lookup yields its id, so that path cannot run (see the README).
internal static class ResourceStrings
{
    internal static string GetString(int id) => id.ToString(System.Globalization.CultureInfo.InvariantCulture);
}
