namespace LS
{
    /// <summary>Asset look-ups of the summary sections that are called with an asset's unique name (uid) in place of its id.</summary>
    public static class Asset
    {
        /// <summary>The id of the asset whose AssetUnique is <paramref name="uid"/>; 0 when there is none.</summary>
        public static int GetAssIDFromUID(string uid) =>
            Utils.FixDbNull<int>(DB.ExecuteScalar("SELECT AssetID FROM tblAssets WHERE AssetUnique = @uid", DB.NewDBParameter("@uid", uid ?? "")));
    }
}
