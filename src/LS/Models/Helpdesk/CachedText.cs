namespace LS.Models.Helpdesk
{
    /// <summary>The text of a cached item as the website cache page (configuration/Cache) shows it: one "name: value" line per column.</summary>
    public static class CachedText
    {
        public static string Lines(string[] names, string[] values)
        {
            var lines = new string[names.Length];
            for (var i = 0; i < names.Length; i++) lines[i] = names[i] + ": " + values[i];
            return string.Join("\n", lines);
        }
    }
}
