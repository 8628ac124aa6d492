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
    }
}
