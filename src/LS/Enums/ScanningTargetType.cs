using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>Kind of a scanning target: the value is the targets list's type filter and row type (tsys*.Targettype), the name the
    /// actions page's "type" parameter. Names the page versions spell differently share one value.</summary>
    public enum ScanningTargetType
    {
        [Description("Active Directory Domain")] AdDomain = 1, ActiveDirectoryDomain = AdDomain, ActiveScanning = AdDomain,
        [Description("Workgroup")] Workgroup = 2,
        [Description("IP Range")] IpRange = 3,
        [Description("Asset Group")] AssetGroup = 4,
        [Description("Asset Type")] AssetType = 5,
        [Description("Report")] AssetReport = 6, Report = AssetReport,
        [Description("Windows Computer")] WindowsComputer = 7,
        [Description("Active Directory Computer Path")] AdComputerPath = 8, ActiveDirectoryComputerPath = AdComputerPath,
        [Description("Active Directory User/Group Path")] AdUserGroupPath = 9, ActiveDirectoryUserPath = AdUserGroupPath,
        [Description("Windows Computer (Eventlog only)")] EventlogComputer = 10, WindowsComputerEventLog = EventlogComputer,
        [Description("Active Directory Path (Eventlog only)")] EventlogAdPath = 11, ActiveDirectoryPathEventLog = EventlogAdPath,
        [Description("AWS Region")] AwsRegion = 12, Aws = AwsRegion,
        // 13 to 21 as the add dialog's script (scanningserveractions_aspx.3.cs) shows each kind's fields for its number
        [Description("Azure")] Azure = 14,
        [Description("Intune")] Intune = 15,
        [Description("Microsoft 365")] Office365 = 13,
        [Description("Chrome OS")] ChromeOS = 16, ChromeOs = ChromeOS,
        [Description("VMware Workspace One UEM (AirWatch)")] VMwareWorkspaceOneUEM = 17, WorkspaceOneUem = VMwareWorkspaceOneUEM,
        [Description("SCCM")] Sccm = 18,
        [Description("Microsoft Entra ID (Azure Active Directory)")] AzureAd = 21, AzureActiveDirectory = AzureAd,
        [Description("Intune")] IntuneV2 = 20,
        [Description("Microsoft 365")] Office365V2 = 19,
        ResourceExplorer = 22,
        // the schedule kinds of the actions page's other version
        ManualSchedule = 30, NetworkScan = 31, OU = AdComputerPath, WorkGroup = Workgroup, SCCMDomain = Sccm, IP = IpRange,
        AwsService = 40, AwsEc2 = 41, AzureEntra = 42, AzureVm = 43, AzureSubscription = Azure, GoogleCloudPlatform = 45,
        ServiceNow = 46, NutanixPrism = 47, EntraId = 48,
    }
}
