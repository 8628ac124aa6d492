using System;

namespace LS.Models.Citrix
{
    /// <summary>A virtual machine of a Citrix (XenServer) host the scanning service found (tblCitrixGuest: Name is its NameLabel,
    /// Description its NameDescription, State its PowerState, CpuCount its VcpusMax, Memory its MemoryStaticMax), by the asset it is;
    /// Icon is its asset type's icon, LastUpdated when the scan last saw its asset. The guest page (configcitrixguest.aspx) lists
    /// each of its properties that has a value, ids, icon and the appliance left out.</summary>
    public class CitrixGuest
    {
        public int GuestId { get; set; }
        public int AssetId { get; set; }
        public int? HostId { get; set; }
        public int? ApplianceId { get; set; }
        public string Uuid { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string State { get; set; }
        public string OsName { get; set; }
        public int? CpuCount { get; set; }
        public long? Memory { get; set; }
        public bool Live { get; set; }
        public string Icon { get; set; }
        public DateTime? LastUpdated { get; set; }
    }
}
