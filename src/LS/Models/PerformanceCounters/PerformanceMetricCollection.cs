using System.Collections.Generic;

namespace LS.Models.PerformanceCounters
{
    /// <summary>A chart series: the values of one instance (a disk, an interface, "Total") of a metric, oldest first.</summary>
    public class PerformanceMetricCollection
    {
        public string Identifier { get; set; }
        public List<PerformanceMetricValue> Scans { get; set; } = new List<PerformanceMetricValue>();
    }
}
