// Stands in for the obfuscator's string table of 109 (StringResolver, absent with its encrypted resource). The hidden
// texts include what the DNS-SD jobs need to run (the service-type names and their display names, the mDNS group
// addresses, the service-enumeration query name, TXT keys) and log messages; no text is put back: each lookup yields
// its id, so the jobs stop there (see the README).
internal static class StringResolver
{
    internal static string GetString(int id) => id.ToString(System.Globalization.CultureInfo.InvariantCulture);
}
