// Stands in for the obfuscator's literal decoder of 066 (LiteralDecoder, absent with its encrypted data). The hidden
// texts are the default info level and the server-name prefix of NetInfoQuery's Windows-only netapi32 calls; no text
// is put back: each lookup yields its id.
internal static class LiteralDecoder
{
    internal static string Decode(int id) => id.ToString(System.Globalization.CultureInfo.InvariantCulture);
}
