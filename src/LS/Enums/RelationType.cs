namespace LS.Enums
{
    /// <summary>Which asset relation types a list holds: those between assets, between an asset and a user, or all.</summary>
    public enum RelationType { All = 0, AssetToAsset = 1, Asset_to_Asset = AssetToAsset, AssetToUser = 2,
        // WR-1
        UserAsset = AssetToUser }
}
