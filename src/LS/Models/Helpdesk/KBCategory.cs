using System.Collections.Generic;

namespace LS.Models.Helpdesk
{
    /// <summary>A knowledge base category (htblknowledgebasecategories): its name per language, whether every user may
    /// read it (else only agents it is opened to), and its number of articles.</summary>
    public class KBCategory
    {
        public int KBCatergoryID { get; set; }
        public string Name { get; set; } = "";
        public bool UserAccess { get; set; }
        public int ArticleCount { get; set; }
        public string Color { get; set; } = "";
        /// <summary>Teams the category is opened to: team id → the team may add and edit articles (the team permission dialog).</summary>
        public Dictionary<int, bool> TeamAccess { get; set; } = new Dictionary<int, bool>();
        /// <summary>Name per language id (LS.Enums.Language).</summary>
        public Dictionary<int, string> NameTranslations { get; set; } = new Dictionary<int, string>();

        public string GetNameTranslation() =>
            NameTranslations.TryGetValue((int)User.Current().Lang, out var name) && !string.IsNullOrEmpty(name) ? name : Name;

        public string GetNameTranslation(object lang = null) => HelpdeskNames.Translate(NameTranslations, Name, lang);

        public KBCategory Clone()
        {
            var copy = (KBCategory)MemberwiseClone();
            copy.NameTranslations = new Dictionary<int, string>(NameTranslations);
            copy.TeamAccess = new Dictionary<int, bool>(TeamAccess);
            return copy;
        }

        // the website cache page (configuration/Cache) lists these columns; ToString gives one "name: value" line each
        public static string[] GetToStringPropertyNames() => new[] { "ID", "Name", "Color", "Articles" };
        public string[] GetToStringPropertyValues() => new[] { KBCatergoryID.ToString(), Name, Color, ArticleCount.ToString() };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
