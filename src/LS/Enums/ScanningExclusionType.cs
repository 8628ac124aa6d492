using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>What a scanning exclusion of the scanning methods page names. The first values are those of ExclusionType (the
    /// exclusion dialogs' type= parameter); a computer name with a '*' wildcard and a MAC address are listed apart.</summary>
    public enum ScanningExclusionType
    {
        [Description("Windows Computer")] WindowsComputer = 1,
        [Description("Workgroup or Domain")] Domain = 2,
        [Description("Asset Type")] AssetType = 3,
        [Description("IP Address or Range")] IpAddress = 4,
        [Description("Intune")] Intune = 5,
        [Description("Wildcard")] Wildcard = 6,
        [Description("MAC Address")] MacAddress = 7,
    }
}
