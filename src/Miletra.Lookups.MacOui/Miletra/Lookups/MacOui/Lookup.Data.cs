using System.Collections.Frozen;
using Miletra.MacTools;

namespace Miletra.Lookups.MacOui;

/// <summary>
/// The vendor tables: blobs the build writes from the IEEE registries (Debian's ieee-data) and
/// embeds as resources "vendors.strings", "vendors.oui", "vendors.mam", "vendors.mas".
/// </summary>
public static partial class Lookup
{
    private static readonly Lazy<string[]> vendorNames = new(() => ReadStrings(ReadBlob("strings")));

    private static FrozenDictionary<Miletra.MacTools.MacOui, string> ReadAllOuis()
        => ReadDictionaryU32(ReadBlob("oui"), vendorNames.Value, key => new Miletra.MacTools.MacOui(key));

    private static FrozenDictionary<MacMaM, string> ReadAllMaMs()
        => ReadDictionaryU32(ReadBlob("mam"), vendorNames.Value, key => new MacMaM(key));

    private static FrozenDictionary<MacMaS, string> ReadAllMaSs()
        => ReadDictionaryU64(ReadBlob("mas"), vendorNames.Value, key => new MacMaS(key));

    private static byte[] ReadBlob(string name)
    {
        using var stream = typeof(Lookup).Assembly.GetManifestResourceStream("vendors." + name)
                           ?? throw new InvalidOperationException($"Vendor table {name} is not embedded.");
        var bytes = new byte[stream.Length];
        stream.ReadExactly(bytes);
        return bytes;
    }
}
