using System;
using LS;
using LS.Controllers;
using LS.DAL;

public partial class Asset_Performance_LastScan : NoViewStatePage
{
    /// <summary>
    /// Stays null when no metric is given, when the metric is Unannounced, or when no scan is
    /// found.
    /// </summary>
    public DateTime? LastScan;
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.CanSeeAssetPerformanceData);
        // A missing metric parameter becomes 0, which is taken to be Unannounced, so the lookup is
        // skipped and LastScan stays null.
        var metricType = (LS.Enums.PerformanceMetricType)int.Parse((string.IsNullOrEmpty(Request["metric"])) ? "0" : Request["metric"]);
        if (metricType != LS.Enums.PerformanceMetricType.Unannounced)
        {
            var pc = new PerformanceController(new PerformanceCounterRepository());
            // assetId is parsed only here, so a missing assetId throws only when a real metric is
            // requested.
            LastScan = pc.GetLastScan(int.Parse(Request["assetId"]), metricType);
        }
    }
}
