namespace LS.Models.Sccm
{
    /// <summary>An asset as an SCCM server reports it, linked to the console's asset.</summary>
    public class SccmAsset
    {
        public int AssetId { get; set; }
    }
}
