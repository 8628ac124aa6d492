// An asset's performance scans (tblPerformanceCountersScan, one row per scan, and the values it got in tblPerformanceCounters,
// written by the scanning service's PerformanceCountersManager) and the metrics' display settings (tsysPerformanceMetrics).
using System;
using System.Data;
using LS.Enums;

namespace LS.DAL
{
    public class PerformanceCounterRepository
    {
        /// <summary>The values of <paramref name="metricType"/> the asset's scans got since <paramref name="from"/>, oldest first.</summary>
        public DataTable GetMetricValues(int assetId, PerformanceMetricType metricType, DateTime from) =>
            DB.ExecuteDataset("SELECT c.Identifier, s.ScanDateTime, c.Value FROM tblPerformanceCountersScan s " +
                              "INNER JOIN tblPerformanceCounters c ON c.ScanId = s.Id " +
                              "WHERE s.AssetId = @assetId AND c.MetricType = @metricType AND s.ScanDateTime >= @from ORDER BY s.ScanDateTime, c.Identifier",
                DB.NewDBParameter("@assetId", assetId), DB.NewDBParameter("@metricType", (int)metricType), DB.NewDBParameter("@from", from));

        /// <summary>The time of the asset's last scan that got a value of any metric of <paramref name="metrics"/>.</summary>
        public object GetLastScan(int assetId, PerformanceMetricType metrics) =>
            DB.ExecuteScalar("SELECT MAX(s.ScanDateTime) FROM tblPerformanceCountersScan s WHERE s.AssetId = @assetId AND EXISTS " +
                             "(SELECT 1 FROM tblPerformanceCounters c WHERE c.ScanId = s.Id AND (c.MetricType & @metrics) <> 0)",
                DB.NewDBParameter("@assetId", assetId), DB.NewDBParameter("@metrics", (int)metrics));

        public DataTable GetPerformanceMetric(PerformanceMetricType metricType) =>
            DB.ExecuteDataset("SELECT Name, Unit, ChartInterval FROM tsysPerformanceMetrics WHERE MetricType = @metricType",
                DB.NewDBParameter("@metricType", (int)metricType));

        public int UpdateChartInterval(PerformanceMetricType metricType, int chartInterval) =>
            DB.ExecuteNonQuery("UPDATE tsysPerformanceMetrics SET ChartInterval = @chartInterval WHERE MetricType = @metricType",
                DB.NewDBParameter("@chartInterval", chartInterval), DB.NewDBParameter("@metricType", (int)metricType));
    }
}
