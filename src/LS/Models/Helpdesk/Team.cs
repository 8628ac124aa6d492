using System.Collections.Generic;

namespace LS.Models.Helpdesk
{
    /// <summary>An agent team (htblteams): its name and colour.</summary>
    public class Team
    {
        public int TeamID { get; set; }
        public string Name { get; set; } = "";
        public string Color { get; set; } = "";
        public TranslationDictionary NameTranslations { get; set; } = new TranslationDictionary();
        public string GetNameTranslation(object lang = null) => HelpdeskNames.Translate(NameTranslations, Name, lang);

        // the website cache page (configuration/Cache) lists these columns; ToString gives one "name: value" line each
        public static string[] GetToStringPropertyNames() => new[] { "ID", "Name", "Color" };
        public string[] GetToStringPropertyValues() => new[] { TeamID.ToString(), Name, Color };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
