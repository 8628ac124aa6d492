using System;

namespace LS.Models.vCenter
{
    /// <summary>A VMware guest as the vCenter scan stores it (tblVmwareGuest), linked to its asset. The VMware guest page
    /// (configvmwareguest.aspx) lists every property with a value except the keys and links.</summary>
    public class VirtualMachine
    {
        public int Id { get; set; }
        public int? AssetId { get; set; }
        public int? HostId { get; set; }
        public DateTime? BootTime { get; set; }
        public string GuestFullName { get; set; }
        public string HostName { get; set; }
        public string DomainName { get; set; }
        public string Fqdn { get; set; }
        public string Version { get; set; }
        public string Ipv4Address { get; set; }
        public string ConfigName { get; set; }
        public decimal? MemorySizeMb { get; set; }
        public int? NumCpu { get; set; }
        public int? NumEthernetCards { get; set; }
        public int? NumVirtualDisks { get; set; }
        public string Uuid { get; set; }
        public string InstanceUuid { get; set; }
        public long? UnsharedStorage { get; set; }
        public string IsRunning { get; set; }
        public string ToolsVersion { get; set; }
        public string ToolsStatus { get; set; }
        public string ToolsVersionStatus { get; set; }
        public string ToolsRunningStatus { get; set; }
        public string MacAddress { get; set; }

        // the host's guest list on the VMware summary (Asset/Summary/VmwareSummaryData.aspx): the guest's asset
        public int GuestId => Id;
        public int Show { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
        public string Memory { get; set; }
        public string Domain { get; set; }
        public int? CpuCount { get; set; }
        public DateTime? LastSeen { get; set; }
        public DateTime? LastTried { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
