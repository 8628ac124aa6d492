using System.Text.RegularExpressions;

namespace LS
{
    /// <summary>Checks of values the pages turn into links.</summary>
    public static class RegexValidation
    {
        private static readonly Regex EmailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.Compiled);

        public static bool Email(string value) => !string.IsNullOrEmpty(value) && EmailRegex.IsMatch(value.Trim());
    }
}
