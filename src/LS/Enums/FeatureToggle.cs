namespace LS.Enums
{
    /// <summary>Features a form gates, by the feature-error notice (FeatureError.aspx?feature=) it shows when the licence lacks them.</summary>
    public enum FeatureToggle
    {
        ScanningUnlimitedAssets = FeatureErrorType.LicenseLimitReached,
        OidImportExportAgentFeature = FeatureErrorType.CustomOid,
    }
}
