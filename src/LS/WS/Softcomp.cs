using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using LS.Enums;
using LS.Models;
using LS.Models.SQL_Server;

namespace LS.WS
{
    /// <summary>The Windows software tab (softcomp.aspx?AssetID=): what the scanning service stored for the asset — its programs
    /// (tblSoftware named by tblSoftwareUni; the filter keeps desktop programs or Microsoft Store apps), recovered licence keys
    /// (tblSerialnumber), antivirus products (tblAntivirus) and programs whose name matches an antivirus pattern (tsysantivirus),
    /// optional features (tblFeature named by tblFeatureUni), the updates its reliability records report installed and its SQL Server instances.</summary>
    public static class Softcomp
    {
        private static readonly Regex KbNumber = new Regex(@"\bKB\d+", RegexOptions.IgnoreCase);

        /// <summary>The asset's SQL Server instances as the scanning service keeps them (tblSqlServers), with their services, databases
        /// and cluster nodes; a node is linked to the asset of its name.</summary>
        private static List<SqlServer> LoadSqlServers(int assetId)
        {
            List<DataRow> Rows(string sql) => DB.ExecuteDataset(sql, DB.NewDBParameter("@assetId", assetId)).Rows.Cast<DataRow>().ToList();
            int Int(object value) => value is DBNull ? 0 : Convert.ToInt32(value);
            const string OfAsset = " x JOIN tblSqlServers s ON s.SqlServerID = x.SqlServerID WHERE s.AssetID = @assetId ORDER BY x.Name";
            var services = Rows("SELECT x.* FROM tblSqlServerServices" + OfAsset).ToLookup(r => Int(r["SqlServerID"]));
            var databases = Rows("SELECT x.* FROM tblSqlServerDatabases" + OfAsset).ToLookup(r => Int(r["SqlServerID"]));
            var nodes = Rows("SELECT x.*, (SELECT MIN(a.AssetID) FROM tblAssets a WHERE a.AssetName = x.Name) AS LinkedAssetId FROM tblSqlServerClusterNodes" + OfAsset)
                .ToLookup(r => Int(r["SqlServerID"]));
            return Rows("SELECT * FROM tblSqlServers WHERE AssetID = @assetId ORDER BY InstanceName").Select(r => new SqlServer
            {
                SqlServerId = Int(r["SqlServerID"]), DisplayVersion = r["DisplayVersion"] as string, SkuName = r["SkuName"] as string,
                ServiceName = r["ServiceName"] as string, InstanceName = r["InstanceName"] as string, InstanceId = r["InstanceId"] as string,
                Version = r["Version"] as string, FileVersion = r["FileVersion"] as string, SpLevel = Int(r["SpLevel"]), IsWow64 = Int(r["IsWow64"]),
                LanguageName = r["LanguageName"] as string, InstallPath = r["InstallPath"] as string, DataPath = r["DataPath"] as string,
                Authentication = Int(r["Authentication"]), IsClustered = Int(r["IsClustered"]) == 1,
                Cluster = r["ClusterName"] is string cluster ? new SqlServerCluster
                {
                    Name = cluster, ClusterNodes = nodes[Int(r["SqlServerID"])].Select(n => new SqlServerClusterNode
                        { Name = n["Name"] as string, LinkedAssetId = n["LinkedAssetId"] is DBNull ? null : Int(n["LinkedAssetId"]) }).ToList(),
                } : null,
                Services = services[Int(r["SqlServerID"])].Select(v => new SqlServerService
                    { Name = v["Name"] as string, StartupType = v["StartupType"] as int?, State = v["State"] as int? }).ToList(),
                Databases = databases[Int(r["SqlServerID"])].Select(d => new SqlServerDatabase
                {
                    Name = d["Name"] as string, DataFilesSizeKb = d["DataFilesSizeKb"] as long?, LogFilesSizeKb = d["LogFilesSizeKb"] as long?,
                    LogFilesUsedSizeKb = d["LogFilesUsedSizeKb"] as long?,
                }).ToList(),
            }).ToList();
        }

        public static void Load(ref DataTable software, ref DataTable serials, ref DataTable antivirus, ref DataTable antivirusSoftware,
            ref DataTable features, ref List<SqlServer> sqlServers, ref WindowsSoftwareFilterType filter, ref List<InstalledUpdate> installedUpdates)
        {
            int.TryParse(HttpContext.Current.Request["AssetID"], out var assetId);
            string msStore = filter == WindowsSoftwareFilterType.DesktopApps ? " AND tblSoftware.MsStore = 0"
                : filter == WindowsSoftwareFilterType.StoreApps ? " AND tblSoftware.MsStore = 1" : "";
            software = DB.ExecuteDataset(
                "SELECT tblSoftwareUni.softwareName AS Software, tblSoftware.softwareVersion AS Version," +
                " CASE tblSoftware.Is32Bit WHEN 1 THEN '32-bit' WHEN 0 THEN '64-bit' ELSE '' END AS Type, tblSoftwareUni.SoftwarePublisher AS Publisher," +
                " tblSoftware.Installdate AS `install date`, tblSoftwareUni.Approved AS approved, tblSoftware.MsStore, tblSoftware.MSI AS msi, tblSoftware.CurrentUser" +
                " FROM tblSoftware JOIN tblSoftwareUni ON tblSoftwareUni.SoftID = tblSoftware.softID WHERE tblSoftware.AssetID = @assetId" + msStore +
                " ORDER BY tblSoftwareUni.softwareName, tblSoftware.softwareVersion", DB.NewDBParameter("@assetId", assetId));
            serials = DB.ExecuteDataset("SELECT Product, ProductID, ProductKey AS Productkey, LastChanged AS lastchanged FROM tblSerialnumber" +
                                        " WHERE AssetID = @assetId ORDER BY Product", DB.NewDBParameter("@assetId", assetId));
            antivirus = DB.ExecuteDataset("SELECT DisplayName, LastChanged FROM tblAntivirus WHERE AssetID = @assetId ORDER BY DisplayName",
                DB.NewDBParameter("@assetId", assetId));
            antivirusSoftware = DB.ExecuteDataset(
                "SELECT tblSoftwareUni.softwareName AS SoftwareName, MAX(tblSoftware.LastChanged) AS Lastchanged FROM tblSoftware" +
                " JOIN tblSoftwareUni ON tblSoftwareUni.SoftID = tblSoftware.softID" +
                " WHERE tblSoftware.AssetID = @assetId AND EXISTS (SELECT 1 FROM tsysantivirus WHERE tblSoftwareUni.softwareName LIKE tsysantivirus.Software)" +
                " GROUP BY tblSoftwareUni.softwareName ORDER BY tblSoftwareUni.softwareName", DB.NewDBParameter("@assetId", assetId));
            features = DB.ExecuteDataset("SELECT tblFeatureUni.featureName, tblFeatureUni.featureCaption FROM tblFeature" +
                                         " JOIN tblFeatureUni ON tblFeatureUni.featuniid = tblFeature.featuniid WHERE tblFeature.AssetID = @assetId" +
                                         " ORDER BY tblFeatureUni.featureCaption", DB.NewDBParameter("@assetId", assetId));
            sqlServers = LoadSqlServers(assetId);
            var records = DB.ExecuteDataset(
                "SELECT tblReliabilityRecordUni.ProductName, tblReliabilityRecordUni.SourceName, tblReliabilityRecord.`User`, tblReliabilityRecord.TimeGenerated" +
                " FROM tblReliabilityRecord JOIN tblReliabilityRecordUni ON tblReliabilityRecordUni.ReliabilityRecordUniId = tblReliabilityRecord.ReliabilityRecordUniId" +
                " WHERE tblReliabilityRecord.AssetId = @assetId AND tblReliabilityRecordUni.ProductName LIKE '%KB%' AND tblReliabilityRecord.TimeGenerated IS NOT NULL",
                DB.NewDBParameter("@assetId", assetId));
            installedUpdates = records.Rows.Cast<DataRow>()
                .Select(r => new { Row = r, Kb = KbNumber.Match(r["ProductName"].ToString()) })
                .Where(x => x.Kb.Success)
                .Select(x => new InstalledUpdate
                {
                    Kb = x.Kb.Value.ToUpperInvariant(), ProductName = x.Row["ProductName"].ToString(), SourceName = x.Row["SourceName"] as string,
                    User = x.Row["User"] as string, InstalledOn = (DateTime)x.Row["TimeGenerated"],
                })
                .OrderBy(u => u.Kb).ThenByDescending(u => u.InstalledOn).ToList();
        }
    }
}
