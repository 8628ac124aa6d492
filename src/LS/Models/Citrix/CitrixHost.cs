using System.Collections.Generic;

namespace LS.Models.Citrix
{
    /// <summary>A Citrix (XenServer) host the scanning service found (tblCitrixHost), by the asset it is; its guests are filled for the
    /// Citrix overview widget.</summary>
    public class CitrixHost
    {
        public int HostId { get; set; }
        public int AssetId { get; set; }
        public int? PoolId { get; set; }
        public string Name { get; set; }
        public string Hostname { get; set; }
        public string Description { get; set; }
        public string Address { get; set; }
        public string Edition { get; set; }
        public bool IsMaster { get; set; }
        public bool Enabled { get; set; }
        public List<CitrixGuest> Guests { get; set; } = new List<CitrixGuest>();
    }
}
