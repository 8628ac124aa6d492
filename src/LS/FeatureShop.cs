namespace LS
{
    /// <summary>Features a feature toggle or the licence opens; a page shows FeatureError.aspx?feature=(int)value while one is
    /// closed: each is the notice of FeatureErrorType it stands for.</summary>
    public static class FeatureShop
    {
        public enum FeatureToggleFeatures
        {
            LinkWithCloudSite = Enums.FeatureErrorType.LsCloudLicense,
        }
    }
}
