using System;

namespace LS.Models
{
    /// <summary>The last time a source that scans an asset by way of another system (Hyper-V host, SCCM, Intune, …) reported it.</summary>
    public class IndirectScan
    {
        public Enums.ScannedBy ScannedById { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
