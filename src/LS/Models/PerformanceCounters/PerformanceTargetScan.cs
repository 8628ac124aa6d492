using System;

namespace LS.Models.PerformanceCounters
{
    /// <summary>A scanning server's last scan of a performance target (tsysPerformanceCounterTargetScans).</summary>
    public class PerformanceTargetScan
    {
        public string ScanServer { get; set; }
        public DateTime? Lastscanned { get; set; }
        public string ErrorText { get; set; }
    }
}
