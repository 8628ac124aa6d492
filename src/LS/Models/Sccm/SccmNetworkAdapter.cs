namespace LS.Models.Sccm
{
    /// <summary>A network adapter SCCM reports on an SCCM asset (tblSccmNetworkAdapter).</summary>
    public class SccmNetworkAdapter
    {
        public string Name { get; set; }
        public string MacAddress { get; set; }
        public string IpAddress { get; set; }
        public string DefaultIpGateway { get; set; }
        public bool DhcpEnabled { get; set; }
    }
}
