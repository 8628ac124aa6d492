namespace LS.Models.Assets
{
    /// <summary>A link of an asset page's sub menu (the performance pages: CPU, memory, disks, network).</summary>
    public class AssetMenuItem
    {
        public string Title { get; set; }
        public string Image { get; set; }
        public string Link { get; set; }
        /// <summary>"selected" for the page being shown.</summary>
        public string Classname { get; set; }
    }
}
