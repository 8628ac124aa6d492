namespace LS.Models.Helpdesk
{
    /// <summary>A helpdesk news item shown to users (htblnews).</summary>
    public class News
    {
        public int NewsID { get; set; }
        public string Title { get; set; } = "";
        public string Text { get; set; } = "";
        public bool Enabled { get; set; }
        // WR-5: the helpdesk news widget: the item's kind (1 error, 2 warning, 4 information, 5 no icon, else its own icon pN.png)
        // and its text, kept in one language: every user language gets the same text
        public int Type { get; set; }
        public string GetTextTranslation(Enums.Language language) => Text;

        // the website cache page (configuration/Cache) lists these columns; ToString gives one "name: value" line each
        public static string[] GetToStringPropertyNames() => new[] { "ID", "Title", "Enabled" };
        public string[] GetToStringPropertyValues() => new[] { NewsID.ToString(), Title, Enabled.ToString() };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
