namespace LS
{
    /// <summary>Licensed features as the relay configuration page hands them to FeatureError.aspx?feature=(int)value (a
    /// <see cref="Enums.FeatureErrorType"/>).</summary>
    public enum LicenseFeatures
    {
        RelayConfiguration = Enums.FeatureErrorType.EchoScanning,
    }
}
