namespace LS.DAL.HyperV
{
    /// <summary>Data access of one asset source, handed to AssetController (the user page's General tab builds it); its queries come with the pages that run them.</summary>
    public class HyperVGuestRepository
    {
        // WR-3 (W5): the guest's log sections (Asset/HyperVLog, Asset/WindowsCluster)
        public System.Data.DataTable GetHyperVGuestsByGuestAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT HyperVGuestID AS HyperVGuestId, AssetID AS AssetId, GuestAssetId, Name FROM tblHyperVGuest WHERE GuestAssetId = @assetId ORDER BY HyperVGuestID",
                DB.NewDBParameter("@assetId", assetId));
    }
}
