using System;

namespace LS.Models.Office365
{
    /// <summary>A service plan assigned to a Microsoft 365 user (tblO365AssignedPlan).</summary>
    public class Office365AssignedPlan
    {
        public string Service { get; set; }
        public string CapabilityStatus { get; set; }
        public DateTime AssignedTimeStamp { get; set; }
    }
}
