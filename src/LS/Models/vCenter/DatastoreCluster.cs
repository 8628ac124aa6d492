namespace LS.Models.vCenter
{
    /// <summary>A datastore cluster of a datacenter (tblVmwareDatastoreClusters), with its datacenter's name.</summary>
    public class DatastoreCluster
    {
        public System.Collections.Generic.List<Datastore> Datastores { get; set; } = new System.Collections.Generic.List<Datastore>(); // the vCenter overview widget
        public int DatastoreClusterID { get; set; }
        public int? DatacenterID { get; set; }
        public string DatacenterName { get; set; }
        public string Name { get; set; }
        public long Capacity { get; set; }
        public long FreeSpace { get; set; }
    }
}
