namespace LS.Models.vCenter
{
    /// <summary>A cluster of ESXi hosts in a datacenter (tblVmwareEsxiClusters), with its datacenter's name.</summary>
    public class EsxiCluster
    {
        public System.Collections.Generic.List<Esxi> Hosts { get; set; } = new System.Collections.Generic.List<Esxi>(); // the vCenter overview widget
        public int EsxiClusterID { get; set; }
        public int? DatacenterID { get; set; }
        public string DatacenterName { get; set; }
        public string Name { get; set; }
        public string ParentFolder { get; set; }
        public int? TotalCpu { get; set; }
        public long? TotalMemory { get; set; }
        public int? NumCpuCores { get; set; }
        public int? NumCpuThreads { get; set; }
        public int? EffectiveCpu { get; set; }
        public long? EffectiveMemory { get; set; }
        public int? NumHosts { get; set; }
        public int? NumEffectiveHosts { get; set; }
        public int? NumVmotions { get; set; }
        public string DefaultVmBehavior { get; set; }
        public bool? DrsEnabled { get; set; }
        public bool? HaEnabled { get; set; }
        public string OverallStatus { get; set; }
    }
}
