namespace LS.Models.Assets
{
    /// <summary>An asset as a target's asset selection shows it: id, name and its type's 16-pixel icon.</summary>
    public class Asset
    {
        public int AssetId { get; set; }
        public string AssetName { get; set; }
        public string AssetTypeIcon16 { get; set; }
    }
}
