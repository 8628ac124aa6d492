// The performance scanning targets (tsysPerformanceCounterTargets, read by the scanning service) and their scans per server.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.PerformanceCounters;

namespace LS.DAL
{
    public class PerformanceTargetRepository
    {
        private const string Select =
            "SELECT t.PerformanceCounterTargetId, t.Name, t.Enabled, t.TargetGroupType, t.ReportQuery, t.AssetGroupId, t.Metrics, t.`Interval`, " +
            "g.AssetGroup, r.Reporttitle, (SELECT COUNT(*) FROM tsysPerformanceCounterTargetAssets a WHERE a.PerformanceCounterTargetId = t.PerformanceCounterTargetId) AS AssetCount " +
            "FROM tsysPerformanceCounterTargets t LEFT JOIN tblAssetGroups g ON g.AssetGroupID = t.AssetGroupId LEFT JOIN tsysreports r ON r.Reportquery = t.ReportQuery";

        public List<PerformanceTarget> GetPerformanceTargets() =>
            DB.ExecuteDataset(Select + " ORDER BY t.Name").Rows.Cast<DataRow>().Select(Read).ToList();

        public List<PerformanceTargetScan> GetPerformanceTargetScans(int targetId) =>
            DB.ExecuteDataset("SELECT ScanServer, Lastscanned, ErrorText FROM tsysPerformanceCounterTargetScans WHERE PerformanceCounterTargetId = @id ORDER BY ScanServer",
                    DB.NewDBParameter("@id", targetId)).Rows.Cast<DataRow>()
                .Select(r => new PerformanceTargetScan
                {
                    ScanServer = r["ScanServer"] as string ?? "",
                    Lastscanned = r["Lastscanned"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(r["Lastscanned"]),
                    ErrorText = r["ErrorText"] as string,
                }).ToList();

        private static PerformanceTarget Read(DataRow r)
        {
            var type = (Enums.TargetGroupType)Convert.ToInt32(r["TargetGroupType"]);
            return new PerformanceTarget
            {
                Id = Convert.ToInt32(r["PerformanceCounterTargetId"]),
                Name = r["Name"] as string ?? "",
                Enabled = Convert.ToBoolean(r["Enabled"]),
                TargetGroupType = type,
                ReportQuery = r["ReportQuery"] as string,
                AssetGroupId = r["AssetGroupId"] == DBNull.Value ? (int?)null : Convert.ToInt32(r["AssetGroupId"]),
                Metrics = r["Metrics"] == DBNull.Value ? 0 : Convert.ToInt64(r["Metrics"]),
                Interval = Convert.ToInt32(r["Interval"]),
                TargetGroupText = type == Enums.TargetGroupType.AssetGroup ? r["AssetGroup"] as string
                    : type == Enums.TargetGroupType.Report ? (r["Reporttitle"] as string ?? r["ReportQuery"] as string)
                    : type == Enums.TargetGroupType.AssetSelection ? Convert.ToString(r["AssetCount"]) + " asset(s)" : "",
            };
        }
    }
}
