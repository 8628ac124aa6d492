namespace LS.Enums
{
    /// <summary>Features a page shows FeatureError.aspx?feature=(int)value for when the licence gives no access to them: each is
    /// the notice of FeatureErrorType it stands for.</summary>
    public enum FeatureTypes { Citrix = FeatureErrorType.XenscanScanning }
}
