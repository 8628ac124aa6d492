namespace LS.Models.PerformanceCounters
{
    /// <summary>A chart series' lowest and highest value and its 95th percentile (nearest rank).</summary>
    public class PerformanceStatistic
    {
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public double Percentile95 { get; set; }
    }
}
