using System.Collections.Generic;

namespace LS.Models.Citrix
{
    /// <summary>A storage repository of a Citrix pool (tblCitrixStorage): shared by the pool's hosts, or local to one host (HostId). Its
    /// physical block devices and virtual disk images are filled for a host's summary.</summary>
    public class CitrixStorage
    {
        public int StorageId { get; set; }
        public int PoolId { get; set; }
        public int? HostId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public string ContentType { get; set; }
        public bool Shared { get; set; }
        public bool Clustered { get; set; }
        public bool IsToolsStorage { get; set; }
        public bool LocalCache { get; set; }
        public long PhysicalSize { get; set; }
        public long PhysicalUtilization { get; set; }
        public long VirtualAllocation { get; set; }
        public string Tags { get; set; }
        public List<CitrixPhysicalBlockDevice> CitrixPhysicalBlockDevices { get; set; } = new List<CitrixPhysicalBlockDevice>();
        public List<CitrixVirtualDiskImage> CitrixVirtualDiskImages { get; set; } = new List<CitrixVirtualDiskImage>();
    }
}
