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
    /// optional features (tblFeature named by tblFeatureUni) and the updates its reliability records report installed.</summary>
    public static class Softcomp
    {
        private static readonly Regex KbNumber = new Regex(@"\bKB\d+", RegexOptions.IgnoreCase);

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
            // the scanning service keeps no SQL Server instances (its SqlServerManager.SaveSqlServers is not in the first commit)
            sqlServers = new List<SqlServer>();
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
