namespace LS.Helpers
{
    /// <summary>Licensed features as FeatureError.aspx?feature= names them (the values of <see cref="LS.Enums.FeatureErrorType"/>).</summary>
    public enum Features
    {
        MobileDevices = LS.Enums.FeatureErrorType.Mobile,
    }
}
