// Translations of the console's texts: tsysTranslations holds one row per text and language; a text with no row
// for the user's language is shown as its key.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;

namespace LS
{
    public static class Tr
    {
        public enum TranslationEncoding
        {
            None = 0, Text = None, RawHtml = None, UFT8 = None,
            Html = 1, html = Html, Tr = Html, Trw = Html, HTML = Html, HtmlEncode = Html, HTMLEncode = Html, HTML_ENCODE = Html,
            JavaScript = 2, Javascript = JavaScript, JAVASCRIPT_STRING = JavaScript, JsEncode = JavaScript, HtmlEscapes = JavaScript, javascriptcompatible = JavaScript, sqlstringcompatible = 1, DoubleQuotes = JavaScript, HtmlStripped = Html,
            JavascriptHTML = 3,
            // WR-6
            PlainTextOneline = Html, Mixed = Html,
            // WR-8
            DefaultHtmlEscape = Html, HTML_WITHOUT_QUOTES = Html,
            // WR-5: the active clients widget writes a translation into an HTML attribute
            HtmlAttributeEncode = Html, htmlencoded = Html,
            // WR-6: the helpdesk start page (213) writes translations into HTML and into a single-quoted script string
            SafeHtml = Html, JavaScriptSafeHtml = JavascriptHTML,
        }

        public static string Do(string key) => Do(key, TranslationEncoding.None);

        /// <summary>The translation with {0}, {1} … filled in by <paramref name="args"/>.</summary>
        public static string Do(string key, TranslationEncoding encoding, object[] args) =>
            Do(args == null || args.Length == 0 ? key : string.Format(Lookup(key), args), encoding);

        public static string Do(string key, TranslationEncoding encoding)
        {
            var text = Lookup(key);
            switch (encoding)
            {
                case TranslationEncoding.Html: return HttpUtility.HtmlEncode(text);
                case TranslationEncoding.JavaScript: return HttpUtility.JavaScriptStringEncode(text);
                case TranslationEncoding.JavascriptHTML: return HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(text));
                default: return text;
            }
        }

        private static string Lookup(string key)
        {
            if (string.IsNullOrEmpty(key)) return key;
            int language = HttpContext.Current?.Session != null ? (int)User.Current().Lang : 0;
            var texts = Texts(language);
            return texts != null && texts.TryGetValue(key, out var t) && !string.IsNullOrEmpty(t) ? t : key;
        }

        // One dictionary per language, kept in the runtime cache for ten minutes.
        private static Dictionary<string, string> Texts(int language)
        {
            var cacheKey = "LS.Tr." + language;
            if (HttpRuntime.Cache[cacheKey] is Dictionary<string, string> cached) return cached;
            var texts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                foreach (System.Data.DataRow row in DB.ExecuteDataset("SELECT TextKey, Translation FROM tsysTranslations WHERE Language = @lang",
                             DB.NewDBParameter("@lang", language)).Rows)
                    texts[(string)row["TextKey"]] = row["Translation"] as string;
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Tr: translations could not be read");
                return null;
            }
            HttpRuntime.Cache.Insert(cacheKey, texts, null, DateTime.UtcNow.AddMinutes(10), Cache.NoSlidingExpiration);
            return texts;
        }
    }
}
