// Stands in for the obfuscator's string decoder (147_RawSocket/src/StringDecoder.cs, kept out of the build: its
// Decode method and encrypted resource are absent). The hidden texts are argument names of two argument checks;
// no text is put back: each lookup yields its id.
internal static class StringDecoder
{
    internal static string Lookup(int id) => $"[{id}]";
}
