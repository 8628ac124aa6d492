// VB-style string helpers the pages call.
namespace LS
{
    public static partial class Strings
    {
        /// <summary>The path without its leading slashes ("/images/a.png" → "images/a.png").</summary>
        public static string StripLeftSlash(string s) => (s ?? "").TrimStart('/');
        public static string UCase(string s) => s?.ToUpperInvariant();

        /// <summary>The text with its first letter in upper case.</summary>
        /// <summary>Each word with a capital first letter: "new ticket" → "New Ticket".</summary>
        public static string CamelCase(string s) => string.IsNullOrEmpty(s) ? s : string.Join(" ", System.Linq.Enumerable.Select(s.Split(' '), UCaseFirst));
        /// <summary>The text cut to <paramref name="max"/> characters by leaving out its middle, keeping its last
        /// <paramref name="keepEnd"/> characters (a file's extension): "averyveryverylongname.pdf" → "averyve....pdf".</summary>
        public static string Shorten(string s, int max, int keepEnd) =>
            s == null || s.Length <= max ? s : s.Substring(0, max - keepEnd - 3) + "..." + s.Substring(s.Length - keepEnd);
        /// <summary>A name split before each capital that follows a small letter or digit (WR-2): "MemorySizeMb" → "Memory Size Mb".</summary>
        public static string CamelCaseSplit(this string s) => string.IsNullOrEmpty(s) ? s : System.Text.RegularExpressions.Regex.Replace(s, "(?<=[a-z0-9])(?=[A-Z])", " ");
        /// <summary>Whether a value read from the database is DBNull, null or an empty text (WR-2c).</summary>
        public static bool IsDBNullOrEmpty(object value) => value == null || value is System.DBNull || value.ToString().Length == 0;
        public static string UCaseFirst(string s) => string.IsNullOrEmpty(s) ? s : char.ToUpper(s[0]) + s.Substring(1);

        /// <summary>0-based position of <paramref name="find"/> in <paramref name="s"/>, -1 when absent.</summary>
        public static int InStr(string s, string find) => s == null || find == null ? -1 : s.IndexOf(find, System.StringComparison.Ordinal);
    
        public static string LCase(string s) => s?.ToLowerInvariant();

        /// <summary>The first <paramref name="length"/> characters (all of a shorter text).</summary>
        public static string Left(string s, int length) => s == null ? "" : s.Length <= length ? s : s.Substring(0, length);

        /// <summary>Every occurrence of <paramref name="find"/> replaced; an empty find leaves the text as it is.</summary>
        public static string Replace(string s, string find, string replacement) => string.IsNullOrEmpty(s) || string.IsNullOrEmpty(find) ? s ?? "" : s.Replace(find, replacement ?? "");
}
}
