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

        /// <summary>The target with id <paramref name="id"/> and its picked assets; null when there is none.</summary>
        public PerformanceTarget GetPerformanceTarget(int id)
        {
            var target = DB.ExecuteDataset(Select + " WHERE t.PerformanceCounterTargetId = @id", DB.NewDBParameter("@id", id)).Rows.Cast<DataRow>().Select(Read).FirstOrDefault();
            if (target == null) return null;
            target.Assets = DB.ExecuteDataset("SELECT a.AssetID, a.AssetName, y.AssetTypeIcon16 FROM tsysPerformanceCounterTargetAssets t INNER JOIN tblAssets a ON a.AssetID = t.AssetID " +
                                              "LEFT JOIN tsysAssetTypes y ON y.AssetType = a.Assettype WHERE t.PerformanceCounterTargetId = @id ORDER BY a.AssetName", DB.NewDBParameter("@id", id))
                .Rows.Cast<DataRow>().Select(r => new Models.Assets.Asset { AssetId = Convert.ToInt32(r["AssetID"]), AssetName = r["AssetName"] as string ?? "", AssetTypeIcon16 = r["AssetTypeIcon16"] as string ?? "" }).ToList();
            return target;
        }

        /// <summary>Adds the target with its picked assets; sets its Id.</summary>
        public void AddPerformanceTarget(PerformanceTarget target)
        {
            target.Id = Convert.ToInt32(DB.ExecuteScalar("INSERT INTO tsysPerformanceCounterTargets (Name, Enabled, TargetGroupType, ReportQuery, AssetGroupId, Metrics, `Interval`) " +
                                                         "VALUES (@name, @enabled, @type, @report, @group, @metrics, @interval); SELECT LAST_INSERT_ID()", Parameters(target)));
            SaveAssets(target);
        }

        public void UpdatePerformanceTarget(PerformanceTarget target)
        {
            DB.ExecuteNonQuery("UPDATE tsysPerformanceCounterTargets SET Name = @name, TargetGroupType = @type, ReportQuery = @report, AssetGroupId = @group, " +
                               "Metrics = @metrics, `Interval` = @interval WHERE PerformanceCounterTargetId = @id", Parameters(target));
            SaveAssets(target);
        }

        /// <summary>Removes the target, its picked assets and its scans.</summary>
        public void RemovePerformanceTarget(int id) =>
            DB.ExecuteNonQuery("DELETE FROM tsysPerformanceCounterTargetAssets WHERE PerformanceCounterTargetId = @id; DELETE FROM tsysPerformanceCounterTargetScans WHERE PerformanceCounterTargetId = @id; " +
                               "DELETE FROM tsysPerformanceCounterTargets WHERE PerformanceCounterTargetId = @id", DB.NewDBParameter("@id", id));

        public void TogglePerformanceTarget(int id, bool enabled) =>
            DB.ExecuteNonQuery("UPDATE tsysPerformanceCounterTargets SET Enabled = @enabled WHERE PerformanceCounterTargetId = @id", DB.NewDBParameter("@enabled", enabled), DB.NewDBParameter("@id", id));

        public void UpdatePerformanceTargetName(int id, string name) =>
            DB.ExecuteNonQuery("UPDATE tsysPerformanceCounterTargets SET Name = @name WHERE PerformanceCounterTargetId = @id", DB.NewDBParameter("@name", name), DB.NewDBParameter("@id", id));

        private static void SaveAssets(PerformanceTarget target)
        {
            DB.ExecuteNonQuery("DELETE FROM tsysPerformanceCounterTargetAssets WHERE PerformanceCounterTargetId = @id", DB.NewDBParameter("@id", target.Id));
            foreach (var assetId in target.Assets.Select(a => a.AssetId).Distinct())
                DB.ExecuteNonQuery("INSERT INTO tsysPerformanceCounterTargetAssets (PerformanceCounterTargetId, AssetID) VALUES (@id, @assetId)",
                    DB.NewDBParameter("@id", target.Id), DB.NewDBParameter("@assetId", assetId));
        }

        private static IDbDataParameter[] Parameters(PerformanceTarget t) => new[]
        {
            DB.NewDBParameter("@id", t.Id), DB.NewDBParameter("@name", t.Name), DB.NewDBParameter("@enabled", t.Enabled), DB.NewDBParameter("@type", (int)t.TargetGroupType),
            DB.NewDBParameter("@report", (object)t.ReportQuery ?? DBNull.Value), DB.NewDBParameter("@group", (object)t.AssetGroupId ?? DBNull.Value),
            DB.NewDBParameter("@metrics", t.Metrics), DB.NewDBParameter("@interval", t.Interval),
        };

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
