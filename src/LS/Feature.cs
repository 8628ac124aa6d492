namespace LS
{
    /// <summary>Licensed features the scanning pages show FeatureError.aspx?feature=(int)value for when the licence gives no access
    /// to features: each is the notice of FeatureErrorType it stands for.</summary>
    public enum Feature
    {
        PerformanceScanning = Enums.FeatureErrorType.WindowsPerformanceScanning,
        CryptoScanning = Enums.FeatureErrorType.CryptoScanning,
        AssetRadar = Enums.FeatureErrorType.AssetRadar,
    }
}
