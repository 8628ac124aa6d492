using System.Text.RegularExpressions;

namespace LS.Utility
{
    public static class OutputEncoder
    {
        private static readonly Regex Color = new Regex(@"^(#[0-9a-fA-F]{3,8}|[a-zA-Z]{1,30}|(rgb|rgba|hsl|hsla)\([0-9.,%\s]{1,60}\))$");

        /// <summary>The value when it is a CSS colour (#hex, a name, rgb()/hsl()), else "" so nothing else reaches the style.</summary>
        public static string SafeCssColor(string value) => value != null && Color.IsMatch(value.Trim()) ? value.Trim() : "";
    }
}
