// Cleans user HTML (knowledge base titles and texts) before a page writes it: drops script/style/iframe/object
// elements, event-handler attributes and javascript:/vbscript: links, keeps the rest of the markup.
using System.Text.RegularExpressions;

namespace LS.Extensions.HtmlSanitizer
{
    public static class HtmlSanitizer
    {
        private static readonly Regex Blocks = new Regex(@"<\s*(script|style|iframe|object|embed|frame|frameset|applet|meta|link|base)\b[^>]*>(.*?<\s*/\s*\1\s*>)?", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Handlers = new Regex(@"\s+on[a-z]+\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)", RegexOptions.IgnoreCase);
        private static readonly Regex Scripted = new Regex(@"(href|src|action|formaction)\s*=\s*([""']?)\s*(javascript|vbscript|data\s*:\s*text/html)[^""'>\s]*\2", RegexOptions.IgnoreCase);

        public static string SanitizeHtml(string html)
        {
            if (string.IsNullOrEmpty(html)) return "";
            var clean = Blocks.Replace(html, "");
            clean = Handlers.Replace(clean, "");
            return Scripted.Replace(clean, "$1=\"#\"");
        }

        // WR-5: the helpdesk news widget writes a news item's text through this
        public static string SanitizeHtmlForNews(string html) => SanitizeHtml(html);
    }
}
