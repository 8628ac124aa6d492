namespace LS.DAL
{
    /// <summary>Data access of one asset source, handed to AssetController (the user page's General tab builds it); its queries come with the pages that run them.</summary>
    public class AssetRepository
    {
        /// <summary>All assets in the local database.</summary>
        public int GetAssetCount() => System.Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets"));
    }
}
