// Firstrun/IpRangesData.aspx: one network interface of this machine offered as the first IP range to scan.
namespace LS.Models
{
    public class InitialNetworkInterface
    {
        public int InterfaceId { get; set; }
        public string Name { get; set; } = "";
        public string IpStart { get; set; } = "";
        public string IpEnd { get; set; } = "";
    }
}
