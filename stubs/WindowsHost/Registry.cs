// Stand-in for the Windows registry as read through Microsoft.Win32.Registry.GetValue(keyName, valueName, defaultValue).
// The keys live in a text file in the format regedit exports (.reg: "[HKEY_...\Key]" sections, "name"="string",
// "name"=dword:hex, @="default value"). The file is named by the environment variable MILETRA_REGISTRY_FILE,
// else registry.reg beside the program. A missing file reads as an empty registry.
using System.Globalization;
using System.Text;

namespace Miletra.Stubs.WindowsHost;

public static class Registry
{
    public static string FilePath =>
        Environment.GetEnvironmentVariable("MILETRA_REGISTRY_FILE") is { Length: > 0 } path ? path : Path.Combine(AppContext.BaseDirectory, "registry.reg");

    /// <summary>As Registry.GetValue: null when the key does not exist, defaultValue when the key has no such value.</summary>
    public static object GetValue(string keyName, string valueName, object defaultValue)
    {
        var keys = Load();
        if (!keys.TryGetValue(keyName.TrimEnd('\\'), out var values)) return null;
        return values.TryGetValue(valueName ?? "", out var value) ? value : defaultValue;
    }

    private static Dictionary<string, Dictionary<string, object>> Load()
    {
        var keys = new Dictionary<string, Dictionary<string, object>>(StringComparer.OrdinalIgnoreCase);
        if (!File.Exists(FilePath)) return keys;
        Dictionary<string, object> current = null;
        foreach (var raw in File.ReadAllLines(FilePath))
        {
            var line = raw.Trim();
            if (line.StartsWith('[') && line.EndsWith(']'))
            {
                var name = line[1..^1].TrimEnd('\\');
                if (!keys.TryGetValue(name, out current)) keys[name] = current = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            }
            else if (current != null && (line.StartsWith('"') || line.StartsWith("@=")))
            {
                var pos = 0;
                var valueName = line[0] == '@' ? "" : ReadQuoted(line, ref pos);
                pos = line.IndexOf('=', pos) + 1;
                var data = line[pos..].Trim();
                if (data.StartsWith('"')) { var p = 0; current[valueName] = ReadQuoted(data, ref p); }
                else if (data.StartsWith("dword:", StringComparison.OrdinalIgnoreCase))
                    current[valueName] = unchecked((int)uint.Parse(data[6..], NumberStyles.HexNumber));
            }
        }
        return keys;
    }

    // Reads a "quoted" string starting at pos (\\ and \" are escapes); leaves pos after the closing quote.
    private static string ReadQuoted(string s, ref int pos)
    {
        var sb = new StringBuilder();
        for (pos++; pos < s.Length && s[pos] != '"'; pos++)
            sb.Append(s[pos] == '\\' && pos + 1 < s.Length ? s[++pos] : s[pos]);
        pos++;
        return sb.ToString();
    }
}
