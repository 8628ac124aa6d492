// VB-style string helpers the pages call.
namespace LS
{
    public static class Strings
    {
        public static string UCase(string s) => s?.ToUpperInvariant();

        /// <summary>0-based position of <paramref name="find"/> in <paramref name="s"/>, -1 when absent.</summary>
        public static int InStr(string s, string find) => s == null || find == null ? -1 : s.IndexOf(find, System.StringComparison.Ordinal);
    }
}
