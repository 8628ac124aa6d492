namespace PrineMex.Utilities.Strings;

public static partial class MyStrings
{
    /// <summary>
    /// A software name as it is kept once for all its versions: tabs and runs of blanks become one blank, and a version the name ends
    /// in (the entry's own, alone or after "v"/"version") is dropped with the separators before it; the change is reported.
    /// </summary>
    public static string CleanSoftwareName(string arg0, string softwareVersion, Action<dynamic> arg2)
    {
        if (string.IsNullOrWhiteSpace(arg0))
        {
            return arg0?.Trim() ?? string.Empty;
        }
        var name = System.Text.RegularExpressions.Regex.Replace(arg0, @"\s+", " ").Trim();
        if (!string.IsNullOrWhiteSpace(softwareVersion))
        {
            var pattern = @"[\s\-_,]*(?:v|version\s*)?" + System.Text.RegularExpressions.Regex.Escape(softwareVersion.Trim()) + "$";
            var withoutVersion = System.Text.RegularExpressions.Regex.Replace(name, pattern, "", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Trim();
            if (withoutVersion.Length > 0)
            {
                name = withoutVersion;
            }
        }
        if (name != arg0)
        {
            arg2?.Invoke($"Software name '{arg0}' cleaned to '{name}'");
        }
        return name;
    }
}
