namespace LS.Enums
{
    /// <summary>Licensed features as the Intune pages (Asset/Intune/IntuneApplications.aspx, IntuneDeviceDetails.aspx) send
    /// FeatureError.aspx the feature they lack (a <see cref="FeatureErrorType"/>).</summary>
    public enum FeatureAccess
    {
        Intune = FeatureErrorType.Intune,
    }
}
