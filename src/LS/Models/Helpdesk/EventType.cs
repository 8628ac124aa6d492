using System.Collections.Generic;

namespace LS.Models.Helpdesk
{
    /// <summary>A calendar event type (htbleventtypes): its name and colour.</summary>
    public class EventType
    {
        public int EventTypeID { get; set; }
        public string Name { get; set; } = "";
        public string Color { get; set; } = "";
        /// <summary>The type a new event starts with.</summary>
        public bool IsDefault { get; set; }
        public Dictionary<int, string> NameTranslations { get; set; } = new Dictionary<int, string>();
        public string GetNameTranslation(object lang = null) => HelpdeskNames.Translate(NameTranslations, Name, lang);
        public EventType Clone() => (EventType)MemberwiseClone();

        // the website cache page (configuration/Cache) lists these columns; ToString gives one "name: value" line each
        public static string[] GetToStringPropertyNames() => new[] { "ID", "Name", "Color", "Default" };
        public string[] GetToStringPropertyValues() => new[] { EventTypeID.ToString(), Name, Color, IsDefault.ToString() };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
