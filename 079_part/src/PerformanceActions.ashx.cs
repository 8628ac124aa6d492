/*
 * Handles performance actions. After the permission check, Page_Load hands off to PageBase.
 * SetChartInterval reads a metric type and an interval from the request and passes them to
 * PerformanceController.
 */
using System;
using System.Web;
using System.Web.Script.Serialization;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.PerformanceCounters;
using LS.WS.Exclude;

public partial class Asset_Performance_PerformanceActions : PageBase
{
    private readonly PerformanceController _performanceController = new PerformanceController(new PerformanceCounterRepository());

    protected override void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs before the base Page_Load, so it comes first in request
        // handling.
        LS.User.Current().CheckRoleRedirect(Permission.CanSeeAssetPerformanceData);
        base.Page_Load(sender, e);
       
    }

    private JsReturnObject SetChartInterval()
    {
        // MetricType is parsed as a long before the enum cast, and chartInterval as an int; either
        // parse throws on missing or non-numeric input.
        var type = (PerformanceMetricType) long.Parse(Request["MetricType"]);
        var chartInterval = int.Parse(Request["chartInterval"]);
        _performanceController.UpdateChartInterval(type, chartInterval);

        return new JsReturnObject();
    }
}
