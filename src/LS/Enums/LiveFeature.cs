namespace LS.Enums
{
    /// <summary>Warnings the main master shows through FeatureError.aspx?feature=; the values are those of the
    /// matching FeatureErrorType.</summary>
    public enum LiveFeature
    {
        MaxAssetsReached = FeatureErrorType.LicenseLimitReached,
        UnsupportedDatabaseVersion = FeatureErrorType.DatabaseCompatibilityLevelLow,
    }
}
