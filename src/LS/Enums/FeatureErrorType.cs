namespace LS.Enums
{
    /// <summary>Warnings and disabled-feature notices shown by FeatureError.aspx?feature=(int)value.</summary>
    public enum FeatureErrorType
    {
        ARD, ActivityHistory, Agent, AssetRadar, AutoUpdateNoLicense, AutoUpdateTip, AwsScanning, AzureScanning, ChromeOSScanning,
        CloudScanning, Clustering, ConfigurationLimited, CustomOid, DatabaseCompatibilityLevelLow, DeployLimited, DirectShareAccess,
        Disabled, EasterEgg, EchoScanning, EventLogs, File, FilelessScripts, IBM_iScanning, IPScan, Intune, IntuneCompliance, Ldap,
        LicenseAboutToExpire, LicenseLimitNearReached, LicenseLimitReached, LicenseNearExpiriy, LinuxMaintenance, LsCloudLicense, Mobile,
        MsExchangeServerInfo, MscManagementScanning, Office365Scanning, PasswordReset, Scan, ScanGroup, Sccm, SqlClustering,
        ToggleNotManuallyScanned, Traverse, UnknownDevice, VMWare, VcenterScanning, View, VmwareWorkspaceOneUem,
        WindowsPerformanceScanning, XenscanScanning,
        // WR-13
        CryptoScanning,
    }
}
