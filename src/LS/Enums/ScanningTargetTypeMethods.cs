namespace LS.Enums
{
    /// <summary>Icon (file under images/) of each kind of scanning target, the ones the scan-now menu of the scanning page shows.</summary>
    public static class ScanningTargetTypeMethods
    {
        public static string GetIcon(ScanningTargetType type)
        {
            switch (type)
            {
                case ScanningTargetType.AdDomain: return "scanning-ad-domain-16.png";
                case ScanningTargetType.Workgroup: return "workgroup.png";
                case ScanningTargetType.IpRange: return "scanning-ip-range-16.png";
                case ScanningTargetType.AssetGroup: return "tag_green.png";
                case ScanningTargetType.AssetType: return "hub_16.png";
                case ScanningTargetType.AssetReport: return "report.png";
                case ScanningTargetType.WindowsComputer: return "cok.png";
                case ScanningTargetType.AdComputerPath: return "ou.gif";
                case ScanningTargetType.AdUserGroupPath: return "user.png";
                case ScanningTargetType.EventlogComputer: case ScanningTargetType.EventlogAdPath: return "event.png";
                case ScanningTargetType.AwsRegion: return "aws16.png";
                case ScanningTargetType.Azure: return "azure16.png";
                case ScanningTargetType.Intune: case ScanningTargetType.IntuneV2: return "intune16.png";
                case ScanningTargetType.Office365: case ScanningTargetType.Office365V2: return "office365_16.png";
                case ScanningTargetType.ChromeOS: return "ChromeOs16.png";
                case ScanningTargetType.VMwareWorkspaceOneUEM: return "VMwareWorkspaceOneUEM16.png";
                case ScanningTargetType.Sccm: return "sccm16.png";
                case ScanningTargetType.AzureAd: return "azureAd16.png";
                default: return "blank.png";
            }
        }
    }
}
