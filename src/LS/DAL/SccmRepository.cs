namespace LS.DAL
{
    /// <summary>Data access of one asset source, handed to AssetController (the user page's General tab builds it); its queries come with the pages that run them.</summary>
    public class SccmRepository
    {
        /// <summary>SCCM has scanned the asset: it has a tblSccmAsset row.</summary>
        public bool HasSccmAsset(int assetId) =>
            System.Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblSccmAsset WHERE AssetID = @assetId", DB.NewDBParameter("@assetId", assetId))) > 0;

        // WR-3b: the SCCM configuration menu (Asset/SCCM/Sccm.master)
        public System.Data.DataTable GetSccmServerByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT SccmServerId, AssetId FROM tblSccmServer WHERE AssetId = @assetId", DB.NewDBParameter("@assetId", assetId));
    }
}
