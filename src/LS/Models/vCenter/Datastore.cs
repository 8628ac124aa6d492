using System;
using System.Collections.Generic;

namespace LS.Models.vCenter
{
    /// <summary>A datastore as a host or datacenter sees it (tblVmwareDatastores), with the names of its datacenter and datastore
    /// cluster; the same datastore (InternalKey) seen by several hosts is one row per host.</summary>
    public class Datastore
    {
        public int DatastoreID { get; set; }
        public int? HostID { get; set; }
        public string InternalKey { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public string Type { get; set; }
        public int? DatacenterId { get; set; }
        public string DatacenterName { get; set; }
        public int? DatastoreClusterId { get; set; }
        public string DatastoreClusterName { get; set; }
        public long TotalSpace { get; set; }
        public long FreeSpace { get; set; }
        public long? Uncommitted { get; set; }
        public bool Accessible { get; set; }
        public bool? MultipleHostAccess { get; set; }
        public string MaintenanceMode { get; set; }
        public long? MaxFileSize { get; set; }
        public long? MaxMemoryFileSize { get; set; }
        public long? MaxPhysicalRdmFileSize { get; set; }
        public long? MaxVirtualDiskCapacity { get; set; }
        public long? MaxVirtualRdmFileSize { get; set; }
        public DateTime? Timestamp { get; set; }

        /// <summary>The other hosts holding this datastore: asset id → asset name.</summary>
        public Dictionary<int, string> SharedDatastoresAssetInfo { get; } = new Dictionary<int, string>();
    }
}
