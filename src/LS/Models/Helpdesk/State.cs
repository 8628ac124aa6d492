using System.Collections.Generic;

namespace LS.Models.Helpdesk
{
    /// <summary>A ticket state (htblticketstates): its name per language and colour; ReplacementID 0 = users may pick it too.</summary>
    public class State
    {
        public int StateID { get; set; }
        public string Name { get; set; } = "";
        public string Color { get; set; } = "";
        public int ReplacementID { get; set; }
        /// <summary>The state a note sets by default.</summary>
        public bool IsDefault { get; set; }
        public Dictionary<int, string> NameTranslations { get; set; } = new Dictionary<int, string>();
        public string GetNameTranslation(object lang = null) => HelpdeskNames.Translate(NameTranslations, Name, lang);

        // the website cache page (configuration/Cache) lists these columns; ToString gives one "name: value" line each
        public static string[] GetToStringPropertyNames() => new[] { "ID", "Name", "Color", "Default" };
        public string[] GetToStringPropertyValues() => new[] { StateID.ToString(), Name, Color, IsDefault.ToString() };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
