using System.Collections.Generic;

namespace LS.Models.PerformanceCounters
{
    /// <summary>One metric's chart on an asset's performance page: the scanned values per series, the chart's time span and each
    /// series' statistics.</summary>
    public class PerformanceChart
    {
        public List<PerformanceMetricCollection> Scans { get; set; } = new List<PerformanceMetricCollection>();
        public PerformanceChartSettings Settings { get; set; }
        /// <summary>Minimum, maximum and 95th percentile per series identifier.</summary>
        public Dictionary<string, PerformanceStatistic> Statistics { get; set; } = new Dictionary<string, PerformanceStatistic>();
    }
}
