namespace LS.Models.Helpdesk
{
    /// <summary>A helpdesk news item shown to users (htblnews).</summary>
    public class News
    {
        public int NewsID { get; set; }
        public string Title { get; set; } = "";
        public string Text { get; set; } = "";
        public bool Enabled { get; set; }

        // the website cache page (configuration/Cache) lists these columns; ToString gives one "name: value" line each
        public static string[] GetToStringPropertyNames() => new[] { "ID", "Title", "Enabled" };
        public string[] GetToStringPropertyValues() => new[] { NewsID.ToString(), Title, Enabled.ToString() };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
