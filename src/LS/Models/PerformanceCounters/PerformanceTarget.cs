using System;
using System.Linq;
using LS.Enums;
using LS.Extensions;

namespace LS.Models.PerformanceCounters
{
    /// <summary>A performance scanning target (tsysPerformanceCounterTargets) and the texts its list row shows.</summary>
    public class PerformanceTarget
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool Enabled { get; set; } = true;
        public TargetGroupType TargetGroupType { get; set; }
        public string ReportQuery { get; set; }
        public int? AssetGroupId { get; set; }
        /// <summary>The asset group's or report's name; for an asset selection the number of assets.</summary>
        public string TargetGroupText
        {
            get => _targetGroupText ?? (TargetGroupType == TargetGroupType.AssetGroup ? AssetGroup?.Name
                : TargetGroupType == TargetGroupType.Report ? Report?.ReportTitle
                : TargetGroupType == TargetGroupType.AssetSelection ? Assets.Count + " asset(s)" : "");
            set => _targetGroupText = value;
        }
        private string _targetGroupText;
        /// <summary>The picked assets of an asset selection (tsysPerformanceCounterTargetAssets).</summary>
        public System.Collections.Generic.List<Models.Assets.Asset> Assets { get; set; } = new System.Collections.Generic.List<Models.Assets.Asset>();
        public AssetGroup AssetGroup { get; set; }
        public Report Report { get; set; }
        public long Metrics { get; set; }
        /// <summary>Minutes between scans.</summary>
        public int Interval { get; set; }

        public string TargetGroupTypeText => TargetGroupType.GetDescription();

        public string MetricsText
        {
            get => _metricsText ?? string.Join(", ", Enum.GetValues(typeof(PerformanceMetricType)).Cast<PerformanceMetricType>()
                .Where(m => (Metrics & (long)m) != 0).Select(m => m.GetDescription()).OrderBy(x => x));
            set => _metricsText = value;
        }
        private string _metricsText;

        public string IntervalText => (Interval / 60 > 0 ? Interval / 60 + " hour(s) " : "") + Interval % 60 + " minute(s)";
    }
}
