/*
 * Adds SDDL text handling to the SecurityFlags bitmask. A string of two-letter codes becomes a
 * combined value, and set bits become codes again, with each subclass supplying the code table
 * through ShortNames.
 */
namespace Miletra.ActiveDirectoryScanning.SecurityParsing;

public abstract class SddlFlags : SecurityFlags
{
    protected SddlFlags(uint flags) : base(flags) { }

    protected SddlFlags(string ssdl) : base(0)
        => z = GetSddlFlagValue(ssdl);

    public override string ToString()
        => string.Join("", GetShortNames());

    /// <summary>
    /// Converts SDDL flag notation to its corresponding flag value.
    /// </summary>
    /// <param name="sddl">The SDDL flag string to parse.</param>
    /// <returns>The combined flag value corresponding to the SDDL flags.</returns>
    protected uint GetSddlFlagValue(string sddl)
    {
        uint flags = 0;
        // The string is read in two-character steps, so "ABCD" yields "AB" and "CD" and a trailing
        // odd character is ignored. Each code is upper-cased before lookup, and an unknown one
        // throws ArgumentException.
        var sddlFlags = Enumerable.Range(0, sddl.Length / 2)
            .Select(i => sddl.Substring(i * 2, 2));

        foreach (var ssddFlag in sddlFlags)
        {
            if (!ShortNames.ContainsKey(ssddFlag.ToUpper()))
            {
                throw new ArgumentException($"The ACE flag \"{ssddFlag}\" is not valid. Valid flags are: {string.Join(", ", ShortNames.Keys)}");
            }

            flags += ShortNames[ssddFlag.ToUpper()];
        }
        return flags;
    }

    public List<string> GetShortNames()
    {
        var flags = new List<string>();
        var addedValues = new List<uint>();
        foreach (var kvp in ShortNames)
        {
            // Codes come out in ShortNames order, and a value shared by several codes is written
            // once, under the first of them.
            if (Has(kvp.Value) && !addedValues.Contains(kvp.Value))
            {
                flags.Add(kvp.Key);
                addedValues.Add(kvp.Value);
            }
        }
        return flags;
    }
}
