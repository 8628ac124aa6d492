namespace LS.Models.InfoBlocks
{
    /// <summary>A help/info block as InfoBlock.aspx shows it (a row of tsysInfoBlocks).</summary>
    public class InfoBlockModel
    {
        public int InfoBlockId { get; set; }
        public string Title { get; set; } = "";
        public string Description { get; set; } = "";
        public string Url { get; set; } = "";
        public string Link { get; set; } = "";
        public string Icon { get; set; } = "none";
        public string Color { get; set; } = "none";
        public bool WebsiteClick { get; set; }
        public bool IsGlobal { get; set; }
        public bool IsStatic { get; set; }
        public string ButtonId { get; set; } = "";
        public string ButtonText { get; set; } = "";
        public string ButtonIcon { get; set; } = "";
    }
}
