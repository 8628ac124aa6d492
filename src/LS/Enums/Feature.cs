namespace LS.Enums
{
    /// <summary>Licensed features a page names when it sends FeatureError.aspx?feature= (which reads the FeatureErrorType value).</summary>
    public enum Feature { ScanningTargets = FeatureErrorType.Scan }
}
