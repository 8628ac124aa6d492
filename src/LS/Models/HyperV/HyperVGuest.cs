namespace LS.Models.HyperV
{
    /// <summary>A guest of a Hyper-V host as the host's scan writes it (tblHyperVGuest: the host's AssetID, the guest's own asset).</summary>
    public class HyperVGuest
    {
        public int HyperVGuestId { get; set; }
        public int AssetId { get; set; }
        public int? GuestAssetId { get; set; }
        public string Name { get; set; }
    }
}
