using System.Text.RegularExpressions;

namespace LS.Utility
{
    public static class OutputEncoder
    {
        private static readonly Regex Color = new Regex(@"^(#[0-9a-fA-F]{3,8}|[a-zA-Z]{1,30}|(rgb|rgba|hsl|hsla)\([0-9.,%\s]{1,60}\))$");

        /// <summary>The value when it is a CSS colour (#hex, a name, rgb()/hsl()), else "" so nothing else reaches the style.</summary>
        /// <summary>HTML-encodes a search mark-up text, keeping only its &lt;span&gt; match marks.</summary>
        public static string EncodeHighlighted(string value) => System.Web.HttpUtility.HtmlEncode(value ?? "").Replace("&lt;span&gt;", "<span>").Replace("&lt;/span&gt;", "</span>");
        public static string SafeCssColor(string value) => value != null && Color.IsMatch(value.Trim()) ? value.Trim() : "";

        private static readonly Regex FontFamily = new Regex(@"^[a-zA-Z0-9 ,'""_-]{1,200}$");

        /// <summary>The value when it is a CSS font-family list (names, spaces, commas, quotes), else "".</summary>
        public static string SafeCssFontFamily(string value) => value != null && FontFamily.IsMatch(value.Trim()) ? value.Trim() : "";

        /// <summary>The value when it is a plain number (a CSS length in the unit the page adds), else "".</summary>
        public static string SafeCssLength(string value) => value != null && Regex.IsMatch(value.Trim(), @"^\d{1,4}(\.\d{1,2})?$") ? value.Trim() : "";

        private static readonly Regex LinkScheme = new Regex(@"^\s*([a-zA-Z][a-zA-Z0-9+.-]*):");

        /// <summary>The link when it names no scheme (a path) or http, https, ftp, mailto or file; else "" (javascript:, data: ...).</summary>
        public static string SafeLinkUrl(string value)
        {
            var m = LinkScheme.Match(value ?? "");
            return !m.Success || Regex.IsMatch(m.Groups[1].Value, "^(https?|ftp|mailto|file)$", RegexOptions.IgnoreCase) ? (value ?? "").Trim() : "";
        }

        /// <summary>The text with the five XML special characters escaped, for element content and attribute values.</summary>
        public static string XmlEncode(string value) => System.Security.SecurityElement.Escape(value ?? "");
    }
}
