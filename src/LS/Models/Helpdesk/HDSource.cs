using System.Collections.Generic;

namespace LS.Models.Helpdesk
{
    /// <summary>Where a ticket came from (htblsource: e-mail, web, phone …): its name and icon file.</summary>
    public class HDSource
    {
        public int SourceID { get; set; }
        public string Name { get; set; } = "";
        public string Icon { get; set; } = "";
        public string Description { get; set; } = "";
        public Dictionary<int, string> NameTranslations { get; set; } = new Dictionary<int, string>();
        public string GetNameTranslation(object lang = null) => HelpdeskNames.Translate(NameTranslations, Name, lang);

        // the website cache page (configuration/Cache) lists these columns; ToString gives one "name: value" line each
        public static string[] GetToStringPropertyNames() => new[] { "ID", "Name", "Icon" };
        public string[] GetToStringPropertyValues() => new[] { SourceID.ToString(), Name, Icon };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
