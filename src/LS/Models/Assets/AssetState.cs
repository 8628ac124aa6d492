namespace LS.Models.Assets
{
    /// <summary>An asset state (tblState): Active, Non-active, Stolen …</summary>
    public class AssetState
    {
        public int State { get; set; }
        public string StateName { get; set; }
    }
}
