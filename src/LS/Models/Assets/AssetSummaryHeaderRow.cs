namespace LS.Models.Assets
{
    /// <summary>Heading line of a block of the asset page's summary table.</summary>
    public class AssetSummaryHeaderRow
    {
        public string Id { get; set; }
        public string Title { get; set; }
    }
}
