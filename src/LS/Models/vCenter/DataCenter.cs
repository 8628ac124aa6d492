namespace LS.Models.vCenter
{
    /// <summary>A vCenter datacenter (tblVmwareDatacenters).</summary>
    public class DataCenter
    {
        // the vCenter overview widget's tree: hosts in no cluster, host clusters, datastore clusters and datastores in no cluster
        public System.Collections.Generic.List<Esxi> Hosts { get; set; } = new System.Collections.Generic.List<Esxi>();
        public System.Collections.Generic.List<EsxiCluster> HostClusters { get; set; } = new System.Collections.Generic.List<EsxiCluster>();
        public System.Collections.Generic.List<DatastoreCluster> DatastoreClusters { get; set; } = new System.Collections.Generic.List<DatastoreCluster>();
        public System.Collections.Generic.List<Datastore> Datastores { get; set; } = new System.Collections.Generic.List<Datastore>();
        public int DatacenterID { get; set; }
        public int? VcenterID { get; set; }
        public string Name { get; set; }
    }
}
