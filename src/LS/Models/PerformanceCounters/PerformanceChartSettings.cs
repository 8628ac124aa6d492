using System;

namespace LS.Models.PerformanceCounters
{
    /// <summary>What a chart shows: its name, the hours it spans (the metric's chart interval unless asked otherwise) and the span's
    /// start and end (the database's time when it was read).</summary>
    public class PerformanceChartSettings
    {
        public string ChartName { get; set; }
        public int ChartInterval { get; set; }
        public DateTime ChartStartDateTime { get; set; }
        public DateTime ReferenceDate { get; set; }
    }
}
