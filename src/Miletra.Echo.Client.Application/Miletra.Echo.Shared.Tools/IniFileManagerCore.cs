// The agent's settings file (LsAgent.ini beside the program unless a full path is given): "[Section]" lines, "Key=Value" lines under
// them, ";" or "#" comments.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Miletra.Echo.Shared.Tools;

public class IniFileManagerCore
{
    public IniFileManagerCore(string fileName) => FilePath = Path.IsPathRooted(fileName) ? fileName : Path.Combine(AppContext.BaseDirectory, fileName);

    public string FilePath { get; }

    /// <summary>The key's value in the section; null when the file, the section or the key is not there.</summary>
    public string Read(string section, string key)
    {
        if (!File.Exists(FilePath)) return null;
        string current = null;
        foreach (var line in File.ReadLines(FilePath).Select(l => l.Trim()))
        {
            if (line.StartsWith('[') && line.EndsWith(']')) current = line[1..^1].Trim();
            else if (string.Equals(current, section, StringComparison.OrdinalIgnoreCase) && line.IndexOf('=') is var at and > 0 && !line.StartsWith(';') && !line.StartsWith('#')
                     && string.Equals(line[..at].Trim(), key, StringComparison.OrdinalIgnoreCase))
                return line[(at + 1)..].Trim();
        }
        return null;
    }

    /// <summary>Sets the key in the section, adding the key, the section or the file when missing; the other lines stay as they are.</summary>
    public void Write(string section, string key, string value)
    {
        var lines = File.Exists(FilePath) ? File.ReadAllLines(FilePath).ToList() : new List<string>();
        var start = lines.FindIndex(l => string.Equals(l.Trim(), $"[{section}]", StringComparison.OrdinalIgnoreCase));
        if (start < 0)
        {
            lines.Add($"[{section}]");
            start = lines.Count - 1;
        }
        var end = lines.FindIndex(start + 1, l => l.Trim().StartsWith('['));
        if (end < 0) end = lines.Count;
        var at = lines.FindIndex(start + 1, end - start - 1, l => l.IndexOf('=') is var i and > 0 && string.Equals(l[..i].Trim(), key, StringComparison.OrdinalIgnoreCase));
        if (at >= 0) lines[at] = $"{key}={value}";
        else lines.Insert(end, $"{key}={value}");
        File.WriteAllLines(FilePath, lines);
    }
}
