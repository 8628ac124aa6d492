namespace LS.Enums
{
    /// <summary>Licensed features as the user page's tabs hand them to FeatureError.aspx?feature=(int)value (a <see cref="FeatureErrorType"/>).</summary>
    public enum LicensedFeatures
    {
        AzureAd = FeatureErrorType.AzureScanning,
    }
}
