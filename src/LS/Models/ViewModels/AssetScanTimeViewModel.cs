using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Enums;

namespace LS.Models.ViewModels
{
    /// <summary>The asset's scan times (Asset/AssetScanTime.aspx): when each way of scanning last reached the asset, per group (the rows'
    /// rel: 1 summary, 2 direct agentless, 3 indirect agentless, 4 limited agentless, 5 agent, 6 sensor scans), and its scan items.</summary>
    public class AssetScanTimeViewModel
    {
        public int AssetId { get; set; }
        public AssetType AssetType { get; set; }
        /// <summary>One row of the asset's times (columns named as the page reads them); no rows when there is no such asset.</summary>
        public DataTable DsAsset { get; set; } = new DataTable();
        public DataTable DsLsClient { get; set; } = new DataTable();
        /// <summary>The scan items (TsysWaittime) with the asset's last scan of each (tsysLastscan).</summary>
        public DataTable DsScanTime { get; set; } = new DataTable();
        public List<IndirectScan> IndirectScans { get; set; } = new List<IndirectScan>();
        public DateTime? LastAssetChangeLog { get; set; }
        public bool ShowNotScannedTargets { get; set; }

        public bool IsWindows => AssetType == AssetType.Windows;
        public bool IsWindowsOrLinuxOrMac => IsWindows || AssetType == AssetType.Linux || AssetType == AssetType.Mac;

        public bool HasSummaryData => Any("Firstseen", "Lastseen", "Lasttried");
        public bool HasDirectAgentlessData => LastAssetChangeLog.HasValue ||
            Any("lastscheduled", "lastactivescan", "LastAssetRadarScan", "lastipscan", "lastWorkgroupScan", "Lasttriggered", "AzureAd");
        public bool HasIndirectAgentlessData => IndirectScans.Count > 0 ||
            Any("Intune", "VMwareWorkspaceOneUEM", "ChromeOs", "HypervGuest", "VmwareGuest", "VmwareEsxi", "AwsInstance", "AwsContainer", "Azure", "lastSccmScan", "Citrix");
        public bool HasLimitedAgentlessData => Any("LastPerformanceScan", "LastWarrantyTry", "LastWarrantySuccess");
        public bool HasAgentData => Any("lastlspush", "LastLsAgentDirect", "LastLsAgentThroughRelay", "LastLsFallBack");
        public bool HasSensorScanData => Any("OtLastScan", "IomtLastScan", "ItLastScan");

        /// <summary>The latest of the given times (database values, DateTime, or indirect scans) in the user's format; "Never" when none is set.</summary>
        public string GetDateOrNever(object[] values)
        {
            var latest = Latest(values);
            return latest.HasValue ? latest.Value.ToString(User.Current().DateFormat + " HH:mm:ss") : "Never";
        }

        /// <summary>"hidden" (the row shows only with the not-scanned targets) when none of the given times is set.</summary>
        public string HiddenIfEmpty(object[] values) => Latest(values).HasValue ? string.Empty : "hidden";

        public string HiddenIfTrue(bool hide) => hide ? "hidden" : string.Empty;

        private static DateTime? Latest(IEnumerable<object> values) =>
            values.Select(v => v is IndirectScan scan ? scan.LastChanged : v is DateTime time ? time : (DateTime?)null).Max();

        private bool Any(params string[] columns) =>
            DsAsset.Rows.Count > 0 && columns.Any(c => DsAsset.Columns.Contains(c) && DsAsset.Rows[0][c] is DateTime);
    }
}
