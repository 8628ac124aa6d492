using System.Collections.Generic;

namespace LS.Models.vCenter
{
    /// <summary>A scanned vCenter (tblVmwareVcenters) with its datacenters, as the vCenter overview widget draws it.</summary>
    public class VCenter
    {
        public int VcenterId { get; set; }
        public int AssetId { get; set; }
        /// <summary>What the vCenter reports of its product; its Name is the asset's name when it reported none.</summary>
        public VmwareProductInfo ProductInfo { get; set; }
        public List<DataCenter> Datacenters { get; set; } = new List<DataCenter>();
    }
}
