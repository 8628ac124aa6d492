using System.Collections.Generic;

namespace LS.Models.Helpdesk
{
    /// <summary>Where a ticket came from (htblsource: e-mail, web, phone …): its name and icon file.</summary>
    public class HDSource
    {
        public int SourceID { get; set; }
        public string Name { get; set; } = "";
        public string Icon { get; set; } = "";
        public Dictionary<int, string> NameTranslations { get; set; } = new Dictionary<int, string>();
        public string GetNameTranslation(object lang = null) => HelpdeskNames.Translate(NameTranslations, Name, lang);
    }
}
