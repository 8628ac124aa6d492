namespace LS.Models
{
    /// <summary>A network interface of a scanning server that asset radar can listen on (tsysAssetRadarInterfaces), or of this machine
    /// offered as the first IP range to scan (Firstrun/IpRangesData.aspx).</summary>
    public class InitialNetworkInterface
    {
        public int InterfaceId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string IpMachine { get; set; }
        public string IpSubnet { get; set; }
        public string IpStart { get; set; }
        public string IpEnd { get; set; }
        public bool EnabledForAssetRadar { get; set; }
    }
}
