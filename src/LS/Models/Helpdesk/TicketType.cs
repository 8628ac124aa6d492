namespace LS.Models.Helpdesk
{
    /// <summary>A ticket type: its name, colour and icon.</summary>
    public class TicketType
    {
        public int TicketTypeID { get; set; }
        public string Name { get; set; } = "";
        public string Color { get; set; } = "";
        public string Icon { get; set; } = "";
        public bool Enabled { get; set; } = true;
        /// <summary>The type users see instead of this one (0: users see this one).</summary>
        public int ReplacementID { get; set; }
        public bool Addccusers { get; set; }
        /// <summary>Who sees the extra ticket options on a new ticket: 1 everyone, 2 agents, 3 users.</summary>
        public int Extraticketoptions { get; set; }
        /// <summary>How a new ticket's description starts (3: from the type's template).</summary>
        public int Initialdescription { get; set; }
        public bool Initialpriority { get; set; }
        public TranslationDictionary NameTranslations { get; set; } = new TranslationDictionary();
        public string GetNameTranslation(object lang = null) => HelpdeskNames.Translate(NameTranslations, Name, lang);
        public TicketType Clone() => (TicketType)MemberwiseClone();

        // the website cache page (configuration/Cache) lists these columns; ToString gives one "name: value" line each
        public static string[] GetToStringPropertyNames() => new[] { "ID", "Name", "Color", "Icon", "Enabled" };
        public string[] GetToStringPropertyValues() => new[] { TicketTypeID.ToString(), Name, Color, Icon, Enabled.ToString() };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
