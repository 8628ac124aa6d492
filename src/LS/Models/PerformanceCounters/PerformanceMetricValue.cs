using System;

namespace LS.Models.PerformanceCounters
{
    /// <summary>A value of a performance scan (tblPerformanceCounters) at the scan's time.</summary>
    public class PerformanceMetricValue
    {
        public DateTime ScanDateTime { get; set; }
        public double Value { get; set; }
    }
}
