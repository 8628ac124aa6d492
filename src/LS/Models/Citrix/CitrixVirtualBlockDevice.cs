using System.Collections.Generic;

namespace LS.Models.Citrix
{
    /// <summary>A disk drive of a Citrix guest (tblCitrixVirtualBlockDevice), with the virtual disk image it holds.</summary>
    public class CitrixVirtualBlockDevice
    {
        public int VirtualBlockDeviceId { get; set; }
        public int GuestId { get; set; }
        public int? VirtualDiskImageId { get; set; }
        public bool Bootable { get; set; }
        public bool CurrentlyAttached { get; set; }
        public string Device { get; set; }
        public bool Empty { get; set; }
        public string Mode { get; set; }
        public string QosAlgorithmParameters { get; set; }
        public string QosAlgorithmType { get; set; }
        public string QosSupportedAlgorithms { get; set; }
        public string RuntimeProperties { get; set; }
        public long StatusCode { get; set; }
        public string StatusDetails { get; set; }
        public bool StorageLock { get; set; }
        public string Type { get; set; }
        public bool Unpluggable { get; set; }
        public string UserDevice { get; set; }
        public List<CitrixVirtualDiskImage> CitrixVirtualDiskImages { get; set; } = new List<CitrixVirtualDiskImage>();
    }
}
