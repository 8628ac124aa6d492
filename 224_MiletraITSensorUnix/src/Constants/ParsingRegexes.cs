namespace Miletra.IT.Sensor.Unix.Constants;

/// <summary>
/// Contains regular expressions for parsing different data
/// </summary>
public static class ParsingRegexes
{
    /// <summary>
    /// Regex that splits the dmidecode output into the separate handles
    /// </summary>
    public static readonly Regex DmidecodeCommandSplitRegex = new(@"\nHandle", RegexOptions.None, TimeSpan.FromSeconds(3));

    /// <summary>
    /// Regex that splits the smbios output command into the separate handles
    /// </summary>
    public static readonly Regex SmbiosCommandSplitRegex = new(@"\n(?=-\s)|^-", RegexOptions.None, TimeSpan.FromSeconds(3));
}
