using System;

namespace PrineMex.Utilities.Sql;

public static partial class SqlUtils
{
    /// <summary>The product name of a SQL Server build ("15.0.2000.5" → "SQL Server 2019"); empty for a build of no known release.</summary>
    public static string GetSqlServerVersion(string sqlServerVersionFull)
    {
        var parts = (sqlServerVersionFull ?? "").Trim().Split('.');
        if (parts.Length < 2 || !int.TryParse(parts[0], out var major))
            return string.Empty;
        var release = major switch
        {
            8 => "2000", 9 => "2005", 10 => parts[1] == "0" ? "2008" : parts[1] is "5" or "50" ? "2008 R2" : null,
            11 => "2012", 12 => "2014", 13 => "2016", 14 => "2017", 15 => "2019", 16 => "2022", 17 => "2025", _ => null
        };
        return release == null ? string.Empty : "SQL Server " + release;
    }

    /// <summary>The service pack of a SQL Server 2016 build (13.0.x: 4001 SP1, 5026 SP2, 6300 SP3), which its instance reports as 0; empty for
    /// other releases and the first release of 2016.</summary>
    public static string GenerateSpLevelForSqlServer2016(string arg0)
    {
        var parts = (arg0 ?? "").Trim().Split('.');
        if (parts.Length < 3 || parts[0] != "13" || !int.TryParse(parts[2], out var build))
            return string.Empty;
        return build >= 6300 ? "3" : build >= 5026 ? "2" : build >= 4001 ? "1" : string.Empty;
    }

    /// <summary>The SQL script without its comments (the upgrade splits what is left on its GO lines): "--" to the end of the line
    /// and "/* … */" blocks, outside quoted text and names; a flag set keeps that kind. The line breaks stay.</summary>
    public static string RemoveComments(string arg0, bool keepLineComments, bool keepBlockComments)
    {
        if (string.IsNullOrEmpty(arg0))
            return arg0 ?? string.Empty;
        var result = new System.Text.StringBuilder(arg0.Length);
        char quote = '\0';
        for (int i = 0; i < arg0.Length; i++)
        {
            char c = arg0[i];
            char next = i + 1 < arg0.Length ? arg0[i + 1] : '\0';
            if (quote != '\0')
            {
                result.Append(c);
                if (c == quote) quote = '\0';
            }
            else if (c is '\'' or '"' or '[')
            {
                quote = c == '[' ? ']' : c;
                result.Append(c);
            }
            else if (c == '-' && next == '-' && !keepLineComments)
            {
                while (i < arg0.Length && arg0[i] != '\n' && arg0[i] != '\r') i++;
                i--;
            }
            else if (c == '/' && next == '*' && !keepBlockComments)
            {
                int end = arg0.IndexOf("*/", i + 2, StringComparison.Ordinal);
                var comment = end < 0 ? arg0.Substring(i) : arg0.Substring(i, end + 2 - i);
                // the block's line breaks stay, so a GO after it is still on a line of its own
                foreach (var ch in comment) if (ch == '\n') result.Append('\n');
                i = end < 0 ? arg0.Length : end + 1;
            }
            else
            {
                result.Append(c);
            }
        }
        return result.ToString();
    }
}
