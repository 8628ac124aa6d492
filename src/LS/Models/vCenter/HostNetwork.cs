using LS.Enums;

namespace LS.Models.vCenter
{
    /// <summary>A network device of a host (tblVmwareNetwork), as the vCenter overview widget lists it.</summary>
    public class HostNetwork
    {
        public VCenterNetworkType NetworkType { get; set; }
        public string Name { get; set; }
    }
}
