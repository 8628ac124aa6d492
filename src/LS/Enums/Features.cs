namespace LS.Enums
{
    /// <summary>Licensed features as pages hand them to FeatureError.aspx?feature=(int)value, which reads a
    /// <see cref="FeatureErrorType"/>: a feature with a notice of its own carries that notice's value; the others fall through to
    /// FeatureError's general notice.</summary>
    public enum Features
    {
        MobileDevices = FeatureErrorType.Mobile, SCCM = FeatureErrorType.Sccm, ChromeOsManagement = FeatureErrorType.ChromeOSScanning,
        Vcenter = FeatureErrorType.VcenterScanning, VMwareWorkspaceOneUem = FeatureErrorType.VmwareWorkspaceOneUem,
        WindowsAssetPerformance = FeatureErrorType.WindowsPerformanceScanning, AssetPerformance = FeatureErrorType.WindowsPerformanceScanning,
        LicenseType = FeatureErrorType.LsCloudLicense, LicenseMargin = FeatureErrorType.LicenseLimitReached,
        LicenseMarginReached = FeatureErrorType.LicenseLimitNearReached, AssetLimit95Percent = FeatureErrorType.LicenseLimitNearReached,
        // WR-9: the licence overview's list of features a licence opens
        SoftwareDistributionAutoSubscribe = 1000, SoftwareWhiteblackListing, ExecutableDistribution, AutomatedInterrogation,
        ActiveDirectoryConnection, AssetExport, AssetDetail, AssetEdit, AssetAssignUsers, LDAPConnection, ComplianceCompass,
        BarcodeScanning, AdvancedWorkflow, SnmpConnection, Browsers, KnowledgeBase, ServiceDistributions, AssetImageTypes, UserAssets,
        ExchangeTrending, CitrixGuestDetails,
    }
}
