using System.Collections.Generic;

namespace LS.Models.Citrix
{
    /// <summary>A XenServer pool the scanning service found (tblCitrixPool), by the asset it is (asset type 71). The scan keeps its name
    /// and description; the other settings keep their defaults until a scan records them. The lists are filled for the Citrix
    /// overview widget.</summary>
    public class CitrixPool
    {
        public int PoolId { get; set; }
        public int AssetId { get; set; }
        public string Uuid { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int CpuCount { get; set; }
        public int SocketCount { get; set; }
        public string CpuVendor { get; set; }
        public bool LivePatching { get; set; }
        public bool PolicyNoVendorDevice { get; set; }
        public bool RedoLog { get; set; }
        public string Tags { get; set; }
        public string VSwitchController { get; set; }
        public bool HighAvailability { get; set; }
        public bool HighAvailabilityAllowOvercommit { get; set; }
        public bool HighAvailabilityOvercommitted { get; set; }
        public long HighAvailabilityHostFailuresToTolerate { get; set; }
        public long HighAvailabilityPlanExistsFor { get; set; }
        public string HighAvailabilityClusterStack { get; set; }
        public bool WorkloadBalancing { get; set; }
        public string WorkloadBalancingUrl { get; set; }
        public string WorkloadBalancingUsername { get; set; }
        public bool WorkloadBalancingVerifyCert { get; set; }
        public int? DefaultStorageId { get; set; }
        public int? CrashDumpStorageId { get; set; }
        public int? SuspendImageStorageId { get; set; }
        public List<CitrixHost> Hosts { get; set; } = new List<CitrixHost>();
        public List<CitrixStorage> Storages { get; set; } = new List<CitrixStorage>();
        public List<CitrixNetwork> Networks { get; set; } = new List<CitrixNetwork>();
        public List<CitrixVirtualDiskImage> VirtualDiskImages { get; set; } = new List<CitrixVirtualDiskImage>();
        public List<CitrixGuest> Templates { get; set; } = new List<CitrixGuest>();
    }
}
