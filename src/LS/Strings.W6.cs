// Dashboard widgets (W6): the string helpers of the OU overview widgets (positions are 0-based, -1 when absent, as InStr's).
namespace LS
{
    public static partial class Strings
    {
        public static string Trim(string s) => (s ?? "").Trim(); // VB's Trim: the event summary widget's title

        public static string Mid(string s, int start) => s == null || start >= s.Length ? "" : s.Substring(System.Math.Max(start, 0));

        public static string Mid(string s, int start, int length) =>
            s == null || start >= s.Length || length <= 0 ? "" : s.Substring(System.Math.Max(start, 0), System.Math.Min(length, s.Length - System.Math.Max(start, 0)));

        public static int InStrRev(string s, string find) => s == null || find == null ? -1 : s.LastIndexOf(find, System.StringComparison.Ordinal);

        public static string ReplaceFirst(string s, string find, string replacement)
        {
            int i = InStr(s, find);
            return i < 0 || string.IsNullOrEmpty(find) ? s : s.Substring(0, i) + replacement + s.Substring(i + find.Length);
        }
    }
}
