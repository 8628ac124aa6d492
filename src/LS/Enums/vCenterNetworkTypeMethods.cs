namespace LS.Enums
{
    /// <summary>The images (under images/) the VMware summary shows for each kind of host network device.</summary>
    public static class vCenterNetworkTypeMethods
    {
        /// <summary>The image of the section's heading.</summary>
        public static string GetHeadIcon(VCenterNetworkType type) => type == VCenterNetworkType.Physical ? "network16.png" : "networkclient.png";

        /// <summary>The image of one device's row.</summary>
        public static string GetIcon(VCenterNetworkType type)
        {
            switch (type)
            {
                case VCenterNetworkType.Physical: return "ethernet-connected.png";
                case VCenterNetworkType.Virtual: return "networkclient.png";
                default: return "terminal16.png";
            }
        }
    }
}
