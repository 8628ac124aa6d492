using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>The source that scanned an asset, as the scanning service stores it (tblIndirectScan.ScannedById; one bit each, the
    /// service's numbers).</summary>
    public enum ScannedBy
    {
        None = 0,
        [Description("IP")] IpScan = 1 << 5,
        Domain = 1 << 1,
        Windows = 1 << 2,
        [Description("ADSI")] Adsi = 1 << 3,
        [Description("AD probe")] AD_Probe = 1 << 4,
        [Description("agent")] AgentScan = 1 << 0,
        [Description("Asset Radar")] AssetRadar = 1 << 6,
        [Description("Chrome OS")] ChromeOs = 1 << 7,
        Citrix = 1 << 8,
        [Description("device discovery")] DeviceDiscovery = 1 << 9,
        [Description("Hyper-V")] HyperV = 1 << 10,
        Intune = 1 << 11,
        [Description("Workspace ONE")] Airwatch = 1 << 12,
        Laktop = 1 << 13,
        PrineMex = 1 << 14,
        [Description("SCCM")] Sccm = 1 << 15,
        [Description("software detection")] SoftwareDetectionScan = 1 << 16,
        [Description("Entra ID")] TSYSAPI_AAD = 1 << 17,
        SCAN = 1 << 18,
        // WR-3 (Asset/AssetScanTime.aspx): sources the page names that the scanning service does not report as indirect scans
        VMwareWorkspaceOneUem = Airwatch, Vmware = 1 << 19, Aws = 1 << 20, Azure = 1 << 21,
    }
}
