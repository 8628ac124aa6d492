namespace LS.Models.Citrix
{
    /// <summary>How a host reaches a storage repository (tblCitrixPhysicalBlockDevice).</summary>
    public class CitrixPhysicalBlockDevice
    {
        public int PhysicalBlockDeviceId { get; set; }
        public int StorageId { get; set; }
        public int? HostId { get; set; }
        public bool CurrentlyAttached { get; set; }
        public string Location { get; set; }
        public string Username { get; set; }
        public string Type { get; set; }
        public long Version { get; set; }
    }
}
