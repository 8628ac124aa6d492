using LS.Enums;

namespace LS.Models.PerformanceCounters
{
    /// <summary>A metric's display settings (tsysPerformanceMetrics): its name, unit and the hours its chart spans.</summary>
    public class PerformanceMetric
    {
        public PerformanceMetricType MetricType { get; set; }
        public string Name { get; set; }
        public string Unit { get; set; }
        public int ChartInterval { get; set; }
    }
}
