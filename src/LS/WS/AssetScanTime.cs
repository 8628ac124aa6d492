using System;
using System.Collections.Generic;
using System.Web;
using LS.Enums;
using LS.Models.ViewModels;

namespace LS.WS
{
    /// <summary>The asset's scan times for Asset/AssetScanTime.aspx (AssetID of the request).</summary>
    public static class AssetScanTime
    {
        /// <summary>Asset types scanned by scanning targets of their own: their page offers to show the targets that never scanned them.</summary>
        public static readonly HashSet<AssetType> AssetTypesToShowNotScannedFor = new HashSet<AssetType> { AssetType.Windows, AssetType.Linux, AssetType.Unix, AssetType.Mac };

        // What the scanning service and the cloud, MDM and sensor scans write, one column each as the page names it. The workgroup scan,
        // LsPush and LsFallback times and versions are kept nowhere in this database: null (shown "Never").
        private const string AssetSql =
            "SELECT a.Assettype, a.Firstseen, a.Lastseen, a.Lasttried, a.Lasttriggered, a.LastScheduled AS lastscheduled, a.LastActiveScan AS lastactivescan, " +
            "a.LastIPScan AS lastipscan, a.LastAssetRadarScan, a.LastPerformanceScan, a.LastLsAgentDirect, a.LsAgentVersionDirect, a.LastLsAgentThroughRelay, " +
            "a.LsAgentVersionThroughRelay, a.ITLastScan AS ItLastScan, a.OTLastScan AS OtLastScan, a.IOMTLastScan AS IomtLastScan, " +
            "(SELECT MAX(s.SensorName) FROM tblITScannedBy s WHERE s.AssetId = a.AssetID) AS ItSensorName, " +
            "(SELECT MAX(s.SensorName) FROM tblOTScannedBy s WHERE s.AssetId = a.AssetID) AS OtSensorName, " +
            "(SELECT MAX(s.SensorName) FROM tblIomtScannedBy s WHERE s.AssetId = a.AssetID) AS IomtSensorName, " +
            "(SELECT MAX(w.LastWarrantySuccess) FROM tblWarranty w WHERE w.AssetId = a.AssetID) AS LastWarrantySuccess, " +
            "(SELECT MAX(w.LastWarrantyTry) FROM tblWarranty w WHERE w.AssetId = a.AssetID) AS LastWarrantyTry, " +
            "(SELECT MAX(s.LastScanDate) FROM tblSccmAsset s WHERE s.AssetID = a.AssetID) AS lastSccmScan, " +
            "(SELECT MAX(c.LastSync) FROM tblChromeOs c WHERE c.AssetID = a.AssetID) AS ChromeOs, " +
            "(SELECT MAX(i.LastSyncDateTime) FROM tblIntuneDevice i WHERE i.AssetId = a.AssetID) AS Intune, " +
            "(SELECT MAX(h.lastchanged) FROM tblHyperVGuest h WHERE h.GuestAssetId = a.AssetID) AS HypervGuest, " +
            "CAST(NULL AS DATETIME) AS AzureAd, CAST(NULL AS DATETIME) AS VMwareWorkspaceOneUEM, CAST(NULL AS DATETIME) AS VmwareGuest, CAST(NULL AS DATETIME) AS VmwareEsxi, " +
            "CAST(NULL AS DATETIME) AS AwsInstance, CAST(NULL AS DATETIME) AS AwsContainer, CAST(NULL AS DATETIME) AS Azure, CAST(NULL AS DATETIME) AS Citrix, " +
            "CAST(NULL AS DATETIME) AS lastWorkgroupScan, CAST(NULL AS DATETIME) AS lastlspush, CAST(NULL AS CHAR) AS LsPushVersion, CAST(NULL AS DATETIME) AS LastLsFallBack, " +
            "a.LastseenCredentials, a.LasttriedCredentials, a.LasttriggeredCredentials " +
            "FROM tblAssets a WHERE a.AssetID = @assetid";

        public static AssetScanTimeViewModel Load()
        {
            var context = HttpContext.Current;
            var model = new AssetScanTimeViewModel { AssetId = int.Parse(context.Request["AssetID"]) };
            model.DsAsset = DB.ExecuteDataset(AssetSql, DB.NewDBParameter("@assetid", model.AssetId));
            if (model.DsAsset.Rows.Count == 0) return model;
            model.AssetType = (AssetType)Convert.ToInt32(model.DsAsset.Rows[0]["Assettype"]);
            model.DsLsClient = DB.ExecuteDataset("SELECT CAST(NULL AS CHAR) AS LatestLspushVersion");
            model.DsScanTime = DB.ExecuteDataset("SELECT w.CFGname, w.Waitdays, w.Mode, l.Lasttime AS lasttime, l.Scantime FROM TsysWaittime w " +
                                                 "LEFT JOIN tsysLastscan l ON l.CFGcode = w.CFGCode AND l.AssetID = @assetid ORDER BY w.CFGname",
                DB.NewDBParameter("@assetid", model.AssetId));
            model.IndirectScans = DB.RetrieveIndirectScans(model.AssetId);
            var changed = DB.ExecuteScalar("SELECT MAX(Date) FROM tblAssetChangeLog WHERE AssetId = @assetid", DB.NewDBParameter("@assetid", model.AssetId));
            model.LastAssetChangeLog = changed is DateTime time ? time : (DateTime?)null;
            model.ShowNotScannedTargets = context.Session?[ShowNotScannedTargetsKey] is bool show && show;
            return model;
        }

        /// <summary>The session value AssetActions.aspx?action=showNotScannedTargets keeps (the page's "show scanning targets which haven't
        /// been scanned" box).</summary>
        public const string ShowNotScannedTargetsKey = "ShowNotScannedTargets";
    }
}
