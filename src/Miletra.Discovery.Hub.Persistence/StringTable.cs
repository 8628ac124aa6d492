// Stand-in for the obfuscator's string table of 220 (StringTable.awd / StringTable.Get): the hidden strings are not
// decoded and no plain text is put in their place. Each id comes back as a neutral name made from the id itself
// ("s" + its unsigned value), so it can stand where an identifier is expected (table or column names).
internal static class StringTable
{
    public static string awd(int id) => "s" + unchecked((uint)id);

    public static string Get(int id) => awd(id);
}
