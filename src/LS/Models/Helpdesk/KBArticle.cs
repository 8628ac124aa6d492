using System;
using System.Collections.Generic;

namespace LS.Models.Helpdesk
{
    /// <summary>A knowledge base article (htblknowledgebase): title and text per language, category, who wrote and
    /// last changed it.</summary>
    public class KBArticle
    {
        public int KBArticleID { get; set; }
        public string Name { get; set; } = "";
        public string Message { get; set; } = "";
        public KBCategory Category { get; set; } = new KBCategory();
        public DateTime Added { get; set; }
        public DateTime Altered { get; set; }
        /// <summary>Client ids (htblusers.userid) of the author and of the last editor.</summary>
        public int CreatedBy { get; set; }
        public int AlteredBy { get; set; }
        /// <summary>Title and text per language id.</summary>
        public Dictionary<int, string> NameTranslations { get; set; } = new Dictionary<int, string>();
        public Dictionary<int, string> MessageTranslations { get; set; } = new Dictionary<int, string>();
        /// <summary>Search result marks: title and text excerpt with the match in &lt;span&gt; (empty when it did not match there).</summary>
        public string HighlightName { get; set; } = "";
        public string Highlight { get; set; } = "";

        /// <summary>Title and text in the language asked for (the user's by default); the article's own when it has none.</summary>
        public string GetNameTranslation() => GetNameTranslation(User.Current().Lang);
        public string GetNameTranslation(Enums.Language language) => Translation(NameTranslations, language, Name);
        public string GetMessageTranslation() => GetMessageTranslation(User.Current().Lang);
        public string GetMessageTranslation(Enums.Language language) => Translation(MessageTranslations, language, Message);

        private static string Translation(Dictionary<int, string> translations, Enums.Language language, string fallback) =>
            translations.TryGetValue((int)language, out var text) && !string.IsNullOrEmpty(text) ? text : fallback;

        // the website cache page (configuration/Cache) lists these columns; ToString gives one "name: value" line each
        public static string[] GetToStringPropertyNames() => new[] { "ID", "Title", "Category", "Added", "Altered" };
        public string[] GetToStringPropertyValues() => new[] { KBArticleID.ToString(), Name, Category?.Name ?? "", Added.ToString("yyyy-MM-dd HH:mm"), Altered.ToString("yyyy-MM-dd HH:mm") };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
