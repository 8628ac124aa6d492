using System.Data;
using PrineMex.IDL.PerformanceCounters;

namespace PrineMex.DL.Repositories;

/// <summary>The performance scans saved per asset (tblPerformanceCountersScan).</summary>
public partial class PerformanceCountersScanRepository
{
    /// <summary>Each asset's latest performance scan time, by AssetID; assets never scanned are not in it.</summary>
    object IPerformanceCountersScanRepository.GetLastScanDateTimes(List<int> assetIds, PrineMex.Utilities.Data.IDB database, IDbConnection dbConnection)
    {
        var lastScans = new Dictionary<int, DateTime>();
        if (assetIds == null || assetIds.Count == 0) return lastScans;
        var parameters = assetIds.Select((id, i) => database.NewDBParameter("@A" + i, id)).ToArray();
        using var rows = database.ExecuteDataset(dbConnection, "SELECT AssetId, MAX(ScanDateTime) AS LastScan FROM tblPerformanceCountersScan WHERE AssetId IN ("
            + string.Join(", ", assetIds.Select((_, i) => "@A" + i)) + ") GROUP BY AssetId", parameters);
        foreach (DataRow row in rows.Rows)
            lastScans[Convert.ToInt32(row["AssetId"])] = Convert.ToDateTime(row["LastScan"]);
        return lastScans;
    }
}
