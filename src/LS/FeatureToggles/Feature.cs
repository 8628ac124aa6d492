namespace Miletra.FeatureToggles
{
    /// <summary>Licensed features the extra data tab (Extradata.aspx) hands to FeatureError.aspx?feature=(int)value, which reads a
    /// <see cref="LS.Enums.FeatureErrorType"/>.</summary>
    public enum Feature { UnlimitedAssets = LS.Enums.FeatureErrorType.LicenseLimitReached }
}
