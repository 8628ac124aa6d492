/*
 * After base page loading, fills MetricData with the asset's performance metrics for a fixed list
 * of counter IDs, but only when the license grants feature access.
 */
using System;
using System.Linq.Expressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.Models.Assets;
using LS.Models.PerformanceCounters.Chart;
using LS.Models.PerformanceCounters;
using LS.Enums;

public partial class Asset_Performance_CPU : main
{
    protected override void OnLoad(EventArgs e)
    {
		base.OnLoad(e);

		if (License.HasAccessToFeatures())
        MetricData = performanceChartService.GetAllPerformanceMetrics(AssetId, new[] {1, 74, 67, 68, 69, 70, 71, 18, 82, 103});
	}
}
