/*
 * Loads the data for one performance chart of one asset, choosing the asset and metric type from
 * request values. The page first checks the permission, then reads the metric's definition and the
 * chart data from a shared PerformanceController. It then fills any blank scan identifier with the
 * chart's name.
 */
using System;

using LS;
using LS.Controllers;
using LS.Controllers.Azure;
using LS.DAL;
using LS.Enums;
using LS.LsExceptions;
using LS.Models;
using LS.Models.Assets;
using LS.Models.Datagrid;
using LS.Models.PerformanceCounters;
using System.Linq;
using LS.Controllers.Aws;
using LS.Controllers.ChromeOs;
using LS.Controllers.HyperV;
using LS.Controllers.Intune;
using LS.Controllers.Sccm;
using LS.Controllers.SNMP;
using LS.Controllers.VMwareWorkspaceOneUem;
using LS.Controllers.Windows;
using LS.Controllers.WindowsCluster;
using LS.DAL.Aws;
using LS.DAL.HyperV;
using LS.DAL.Sccm;
using LS.DAL.VMwareWorkspaceOneUem;
using LS.DAL.Windows;
using LS.IDAL.HyperV;
using LS.IDAL.Windows;
using LS.IDAL.VMwareWorkspaceOneUem;
using LS.WS.Exclude;
using LS.Controllers.StorageDevice;

public partial class Asset_Performance_PerformanceChart : NoViewStatePage
{
    public PerformanceChart Chart;
    public PerformanceMetric PerformanceMetric;
    public PerformanceMetricType MetricType;
    private readonly PerformanceController _performanceController = new PerformanceController(new PerformanceCounterRepository());

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.CanSeeAssetPerformanceData);
        
        int assetId = int.Parse(Request["assetId"]);

        // The integer is cast straight to the enum without checking it against the defined values.
        MetricType = (PerformanceMetricType)int.Parse(Request["PerformanceMetricType"]);

        // The metric definition and the chart data are read separately; both come from the same
        // controller instance held in a field.
        PerformanceMetric = _performanceController.GetPerformanceMetric(MetricType);

        // Unlike the multi-metric pages, which pass 720, this call asks for a single metric and
        // passes 0.
        Chart = _performanceController.GetPerformanceMetricChartData(assetId, MetricType, 0);

        //setting the identifier of each PerformanceMetricCollection to the Chartname if they are currently null
        if (Chart != null && Chart.Scans != null && Chart.Settings != null)
        {
            // Only blank identifiers are replaced: a scan whose Identifier is null, empty or
            // spaces only takes Settings.ChartName, while a scan that already has an identifier
            // keeps it. The null checks before this loop keep it from running when the chart, its
            // scans or its settings are missing.
            foreach (PerformanceMetricCollection performanceMetricCollection in Chart.Scans.Where(x => string.IsNullOrWhiteSpace(x.Identifier)))
            {
                performanceMetricCollection.Identifier = Chart.Settings.ChartName;
            }
        }
    }
}
