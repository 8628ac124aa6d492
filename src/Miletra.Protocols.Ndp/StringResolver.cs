// Stands in for the obfuscator's string table of 101 (StringResolver, absent with its encrypted resource). The hidden
// texts are the `ip netns exec` wrapper of the command path, the pcap filter of NdpClient2 and log messages; no text
// is put back: each lookup yields its id (see the README).
internal static class StringResolver
{
    internal static string GetString(int id) => id.ToString(System.Globalization.CultureInfo.InvariantCulture);
}
