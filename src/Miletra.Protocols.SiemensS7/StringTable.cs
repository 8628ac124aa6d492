// Stand-in for the obfuscator's string table (`StringTable.fx(id)`, 12 log messages of 082): its encrypted data is
// absent and is not decoded; each call returns the id as text, so the log lines carry the id only.
internal static class StringTable
{
    public static string fx(int id) => id.ToString(System.Globalization.CultureInfo.InvariantCulture);
}
