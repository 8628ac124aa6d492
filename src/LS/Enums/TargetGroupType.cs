using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>What a performance scanning target scans (tsysPerformanceCounterTargets.TargetGroupType, as the scanning service reads it).</summary>
    public enum TargetGroupType
    {
        [Description("None")] None = 0,
        [Description("Asset group")] AssetGroup = 1, // the page's radio values: 1 asset group, 2 report, 3 assets
        [Description("Report")] Report = 2,
        [Description("Asset selection")] AssetSelection = 3,
        [Description("Asset selection")] Assets = AssetSelection,
    }
}
