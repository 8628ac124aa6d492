using System;

namespace LS.Models.AutoUpdate
{
    /// <summary>One step of a version's update on one server (tsysAutoUpdateHistory).</summary>
    public class AutoUpdateHistory
    {
        public string Status { get; set; }
        public string ScanServer { get; set; }
        public string Description { get; set; }
        public DateTime InstallationDate { get; set; }
    }
}
