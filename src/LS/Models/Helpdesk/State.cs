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
    }
}
