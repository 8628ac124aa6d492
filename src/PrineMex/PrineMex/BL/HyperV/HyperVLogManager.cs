using System.Collections.Generic;
using System.Linq;
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;

namespace PrineMex.BL.HyperV;

/// <summary>tblHyperVLog: the Hyper-V event log rows read from a host (HyperVHostScannedId, the host's AssetID); the rows of a server
/// are those of hosts it scans.</summary>
public partial class HyperVLogManager
{
    /// <summary>A host's log is read when the asset is a Hyper-V host: the Hyper-V scan keeps virtual machines under it.</summary>
    public bool AssetIsHyperVLogScannable(PrineMex.Domain.Asset asset, PrineMex.DL.DatabaseContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        return System.Convert.ToInt32(db.ExecuteScalar(conn, "SELECT COUNT(*) FROM tblHyperVGuest WHERE AssetID = @AssetID",
            db.NewDBParameter("@AssetID", asset.Id))) > 0;
    }

    /// <summary>The Hyper-V log section of an agent or push scan: a row per event under the host, its text's tblNtlogMessage row
    /// (NtlogMessage, as the scan's reading set it), stamped with the section's scan date.</summary>
    public void SaveHyperVLogsOfAsset(PrineMex.Domain.HyperV.HyperVLogScanResult hyperVLogs, object assetIdNumeric, System.DateTime startDate, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        foreach (var log in hyperVLogs.Logs)
        {
            db.ExecuteNonQuery(conn, "INSERT INTO tblHyperVLog (HyperVHostScannedId, EventMessageId, TimeGenerated) VALUES (@AssetID, @MessageID, @Date)",
                db.NewDBParameter("@AssetID", assetIdNumeric), db.NewDBParameter("@MessageID", log.NtlogMessage), db.NewDBParameter("@Date", startDate));
        }
    }

    private const string OfServer = "DELETE l FROM tblHyperVLog l JOIN tblAssets a ON a.AssetID = l.HyperVHostScannedId WHERE a.Scanserver = @Server";

    public void RemoveOlderThanAndSave(int days, object thisServer, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, OfServer + " AND l.TimeGenerated < DATE_SUB(NOW(), INTERVAL @Days DAY)",
            db.NewDBParameter("@Server", thisServer), db.NewDBParameter("@Days", days));
    }

    public void RemoveAllAndSave(object thisServer, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, OfServer, db.NewDBParameter("@Server", thisServer));
    }

    /// <summary>The rows read from the given hosts (their event texts go with the cleanup's purge of unused tblNtlogMessage rows).</summary>
    public void RemoveAndCleanupHyperVLogForAssetIds(List<int> assetIds, IDbContext dbContext)
    {
        if (assetIds.Count == 0) return;
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "DELETE FROM tblHyperVLog WHERE HyperVHostScannedId IN (" + string.Join(",", assetIds.Select((_, i) => "@Id" + i)) + ")",
            assetIds.Select((id, i) => db.NewDBParameter("@Id" + i, id)).ToArray());
    }

    /// <summary>The rows read from the guest asset of the Hyper-V guest (a guest can be a host itself).</summary>
    public void CleanupHyperVLogForHyperVGuestId(int value, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "DELETE l FROM tblHyperVLog l JOIN tblHyperVGuest g ON g.GuestAssetId = l.HyperVHostScannedId WHERE g.HyperVGuestID = @Id",
            db.NewDBParameter("@Id", value));
    }
}
