// Stands in for the obfuscator's string decoder (035_Crafting/src/StringResolver.cs, kept out of the build: its
// encrypted resource is absent). The hidden texts are exception and ToString() wording; no text is put back:
// each lookup yields its id.
internal static class StringResolver
{
    internal static string GetString(int id) => $"[{id}]";
}
