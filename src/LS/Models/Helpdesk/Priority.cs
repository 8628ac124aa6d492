namespace LS.Models.Helpdesk
{
    /// <summary>A ticket priority: its name and colour.</summary>
    public class Priority
    {
        public int PriorityID { get; set; }
        public string Name { get; set; } = "";
        public string Color { get; set; } = "";
        public string GetNameTranslation(object lang = null) => HelpdeskNames.Translate(null, Name, lang);

        // the website cache page (configuration/Cache) lists these columns; ToString gives one "name: value" line each
        public static string[] GetToStringPropertyNames() => new[] { "ID", "Name", "Color" };
        public string[] GetToStringPropertyValues() => new[] { PriorityID.ToString(), Name, Color };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
