namespace LS.Enums
{
    /// <summary>Licensed features a page shows FeatureError.aspx?feature=(int)value for when the licence gives no access to features:
    /// each is the notice of FeatureErrorType it stands for.</summary>
    public enum Feature
    {
        Office365 = FeatureErrorType.Office365Scanning, ScanningTargets = FeatureErrorType.Scan,
        // WR-2
        VmwareVms = FeatureErrorType.VcenterScanning,
        // WR-5: the Exchange widgets
        Exchange = FeatureErrorType.MsExchangeServerInfo, ExchangeReports = Exchange,
        // WR-2b
        ExchangeScanning = Exchange,
        // WR-3: Intune's device action results
        IntuneManagement = FeatureErrorType.Intune,
        // WR-4: the Citrix overview widget
        Citrix = FeatureErrorType.XenscanScanning,
    }
}
