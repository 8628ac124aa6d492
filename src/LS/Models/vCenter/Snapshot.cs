using System;

namespace LS.Models.vCenter
{
    /// <summary>A snapshot of a VMware guest (tblVmwareGuestSnapShots).</summary>
    public class Snapshot
    {
        public int Id { get; set; }
        public int GuestId { get; set; }
        public string Name { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
