namespace LS.Models.vCenter
{
    /// <summary>A vCenter datacenter (tblVmwareDatacenters).</summary>
    public class DataCenter
    {
        public int DatacenterID { get; set; }
        public int? VcenterID { get; set; }
        public string Name { get; set; }
    }
}
