namespace LS.Models.Helpdesk
{
    /// <summary>A helpdesk news item shown to users (htblnews).</summary>
    public class News
    {
        public int NewsID { get; set; }
        public string Title { get; set; } = "";
        public string Text { get; set; } = "";
        public bool Enabled { get; set; }
    }
}
