using LS.Enums;

namespace LS.Admin
{
    /// <summary>The asset page features a section names when it sends FeatureError.aspx the feature it lacks (its number is a
    /// FeatureErrorType).</summary>
    public static class RoleUtil
    {
        public enum AssetFeatures
        {
            ASSET_AZURE_RESOURCEGROUP = (int)FeatureErrorType.AzureScanning,
        }
    }
}
