using System.Reflection;
using System.Text;

namespace Miletra.Lookups.EnterpriseNumbers;

/// <summary>
/// The organisation an SNMP private enterprise number (1.3.6.1.4.1.&lt;number&gt;) is assigned to, from the IANA registry
/// ("number, whitespace, name" per line, # comments) embedded in this library.
/// </summary>
public static class Lookup
{
    private static readonly Lazy<Dictionary<int, string>> Enterprises = new(Load);

    public static bool TryGetEnterprise(int enterpriseNumber, out string name) => Enterprises.Value.TryGetValue(enterpriseNumber, out name!);

    private static Dictionary<int, string> Load()
    {
        var enterprises = new Dictionary<int, string>();
        using var reader = new StreamReader(typeof(Lookup).Assembly.GetManifestResourceStream("enterprises.tsv")!, Encoding.UTF8);
        while (reader.ReadLine() is { } line)
        {
            var split = line.IndexOfAny([' ', '\t']);
            if (line.StartsWith('#') || split < 1 || !int.TryParse(line.AsSpan(0, split), out var number)) continue;
            enterprises[number] = line[split..].Trim();
        }
        return enterprises;
    }
}
