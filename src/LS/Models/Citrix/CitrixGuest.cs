namespace LS.Models.Citrix
{
    /// <summary>A virtual machine of a Citrix (XenServer) host the scanning service found (tblCitrixGuest), by the asset it is. The guest
    /// page (configcitrixguest.aspx) lists each of its properties that has a value, ids and the appliance left out.</summary>
    public class CitrixGuest
    {
        public int GuestId { get; set; }
        public int AssetId { get; set; }
        public int? HostId { get; set; }
        public int? ApplianceId { get; set; }
        public string Uuid { get; set; }
        public string NameLabel { get; set; }
        public string NameDescription { get; set; }
        public string PowerState { get; set; }
        public string OsName { get; set; }
        public int? VcpusMax { get; set; }
        public long? MemoryStaticMax { get; set; }
    }
}
