using System;

namespace LS.Models.vCenter
{
    /// <summary>An ESXi host (tblVmwareInfo) with its asset (tblAssets), its datacenter's and cluster's names and its number of
    /// guests.</summary>
    public class Esxi
    {
        // the vCenter overview widget: the host's guests, network devices and datastores; the name shown when it has no host name
        public System.Collections.Generic.List<VirtualMachine> VirtualMachines { get; set; } = new System.Collections.Generic.List<VirtualMachine>();
        public System.Collections.Generic.List<HostNetwork> Networks { get; set; } = new System.Collections.Generic.List<HostNetwork>();
        public System.Collections.Generic.List<Datastore> Datastores { get; set; } = new System.Collections.Generic.List<Datastore>();
        public string Uuid { get; set; }
        public int VmwareId { get; set; }
        public int AssetId { get; set; }
        public string Hostname { get; set; }
        public string Icon { get; set; }
        public string Version { get; set; }
        public string BiosVersion { get; set; }
        public DateTime? BiosDate { get; set; }
        public int? DatacenterId { get; set; }
        public string DatacenterName { get; set; }
        public int? EsxiClusterId { get; set; }
        public string EsxiClusterName { get; set; }
        public long? MemorySize { get; set; }
        public string DomainName { get; set; }
        public int? NumCpuCores { get; set; }
        public int NumGuests { get; set; }
        public string PowerState { get; set; }
        public string ConnectionState { get; set; }
        public DateTime Lastseen { get; set; }
        public DateTime Lasttried { get; set; }
        public DateTime Lastchanged { get; set; }
    }
}
