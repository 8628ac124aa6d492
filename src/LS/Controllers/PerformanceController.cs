// An asset's performance pages (Asset/Performance): the charts of its scanned metrics, the last scan, the pages' menu, and each
// metric's chart interval.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.DAL;
using LS.Enums;
using LS.Models.Assets;
using LS.Models.PerformanceCounters;

namespace LS.Controllers
{
    public class PerformanceController
    {
        private readonly PerformanceCounterRepository _repository;

        public PerformanceController(PerformanceCounterRepository repository)
        {
            _repository = repository;
        }

        /// <summary>A metric's name, unit and chart interval; null for a metric tsysPerformanceMetrics does not hold.</summary>
        public PerformanceMetric GetPerformanceMetric(PerformanceMetricType metricType)
        {
            var rows = _repository.GetPerformanceMetric(metricType).Rows;
            if (rows.Count == 0) return null;
            return new PerformanceMetric
            {
                MetricType = metricType,
                Name = rows[0]["Name"] as string ?? metricType.ToString(),
                Unit = rows[0]["Unit"] as string ?? "",
                ChartInterval = Convert.ToInt32(rows[0]["ChartInterval"]),
            };
        }

        /// <summary>The chart of one metric over the last <paramref name="hours"/> hours (0: the metric's chart interval), a series per
        /// instance the scans named; null for an unknown metric.</summary>
        public PerformanceChart GetPerformanceMetricChartData(int assetId, PerformanceMetricType metricType, int hours)
        {
            var metric = GetPerformanceMetric(metricType);
            if (metric == null) return null;
            var interval = hours > 0 ? hours : metric.ChartInterval;
            var now = DB.GetDBDate();
            var chart = new PerformanceChart
            {
                Settings = new PerformanceChartSettings { ChartName = metric.Name, ChartInterval = interval, ReferenceDate = now, ChartStartDateTime = now.AddHours(-interval) },
            };
            foreach (var series in _repository.GetMetricValues(assetId, metricType, chart.Settings.ChartStartDateTime).Rows.Cast<DataRow>()
                         .GroupBy(r => r["Identifier"] as string ?? ""))
            {
                var values = series.Select(r => new PerformanceMetricValue { ScanDateTime = Convert.ToDateTime(r["ScanDateTime"]), Value = Convert.ToDouble(r["Value"]) }).ToList();
                chart.Scans.Add(new PerformanceMetricCollection { Identifier = series.Key, Scans = values });
                var sorted = values.Select(v => v.Value).OrderBy(v => v).ToList();
                chart.Statistics[series.Key == "" ? metric.Name : series.Key] = new PerformanceStatistic
                {
                    Minimum = Math.Round(sorted[0], 2),
                    Maximum = Math.Round(sorted[sorted.Count - 1], 2),
                    Percentile95 = Math.Round(sorted[(int)Math.Ceiling(sorted.Count * 0.95) - 1], 2),
                };
            }
            return chart;
        }

        /// <summary>The charts of the metrics a page shows, by metric; metrics without settings are left out.</summary>
        public Dictionary<PerformanceMetricType, PerformanceChart> GetPerformanceMetricChartsData(int assetId, List<PerformanceMetricType> metricTypes, int hours) =>
            metricTypes.Select(m => new { m, chart = GetPerformanceMetricChartData(assetId, m, hours) }).Where(x => x.chart != null)
                .ToDictionary(x => x.m, x => x.chart);

        /// <summary>The time of the asset's last scan that got any metric of <paramref name="metrics"/>; null when none did.</summary>
        public DateTime? GetLastScan(int assetId, PerformanceMetricType metrics)
        {
            var last = _repository.GetLastScan(assetId, metrics);
            return last == null || last is DBNull ? (DateTime?)null : Convert.ToDateTime(last);
        }

        /// <summary>The performance pages of the asset, the one being shown marked.</summary>
        public List<AssetMenuItem> GetMenuItems(int assetId)
        {
            var path = HttpContext.Current?.Request.Path ?? "";
            return new[] { ("CPU", "CPU", "processor.png"), ("Memory", "Memory", "memory.png"), ("Disks", "Disks", "drives.png"), ("Network", "Network", "networkclient.png") }
                .Select(p => new AssetMenuItem
                {
                    Title = p.Item1,
                    Image = p.Item3,
                    Link = General.PathPrefix() + "Asset/Performance/" + p.Item2 + ".aspx?AssetID=" + assetId,
                    Classname = path.EndsWith("/" + p.Item2 + ".aspx", StringComparison.OrdinalIgnoreCase) ? "selected" : "",
                }).ToList();
        }

        /// <summary>The hours the charts of <paramref name="metricType"/> span from now on.</summary>
        public void UpdateChartInterval(PerformanceMetricType metricType, int chartInterval) => _repository.UpdateChartInterval(metricType, chartInterval);
    }
}
