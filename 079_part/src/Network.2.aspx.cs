/*
 * After base page loading, fills MetricData with the asset's networking performance metrics, and
 * does so only when the license grants feature access.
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
using LS.Models.PerformanceCounters;
using LS.Models.PerformanceCounters.Chart;
using LS.Enums;

public partial class Asset_Performance_Network : main
{
    protected override void OnLoad(EventArgs e)
    {
		base.OnLoad(e);

		if (License.HasAccessToFeatures())
			MetricData = performanceChartService.GetNetworkingPerformanceMetrics(AssetId);
    }
}
