using System;

namespace LS.Models.Citrix
{
    /// <summary>A physical network interface of a Citrix host (tblCitrixPhysicalInterface).</summary>
    public class CitrixPhysicalInterface
    {
        public int PhysicalInterfaceId { get; set; }
        public int HostId { get; set; }
        public string DeviceName { get; set; }
        public string Mac { get; set; }
        public long Mtu { get; set; }
        public long Speed { get; set; }
        public string Ip { get; set; }
        public string Dns { get; set; }
        public string Gateway { get; set; }
        public string Netmask { get; set; }
        public string Vendor { get; set; }
        public DateTime? LastUpdated { get; set; }
        public bool CurrentlyAttached { get; set; }
        public bool DisallowUnplug { get; set; }
    }
}
