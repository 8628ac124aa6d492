namespace LS.Models.Helpdesk
{
    /// <summary>A ticket priority: its name and colour.</summary>
    public class Priority
    {
        public int PriorityID { get; set; }
        public string Name { get; set; } = "";
        public string Color { get; set; } = "";
        public string GetNameTranslation(object lang = null) => HelpdeskNames.Translate(null, Name, lang);
    }
}
