using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>The kinds of network device the vCenter scan stores for a host (tblVmwareNetwork.NetworkType), as the scan's own
    /// NetworkType numbers them.</summary>
    public enum VCenterNetworkType
    {
        [Description("Physical")] Physical = 1,
        [Description("Virtual")] Virtual = 2,
        [Description("Console")] Console = 3,
    }
}
