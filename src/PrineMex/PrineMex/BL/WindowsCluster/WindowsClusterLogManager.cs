using System.Collections.Generic;
using System.Linq;
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;

namespace PrineMex.BL.WindowsCluster;

/// <summary>tblWindowsClusterLog: the event log rows read from a cluster through one of its nodes (WindowsClusterNodeScannedId, a
/// tblWindowsClusterNode row); the rows of a server are those of nodes whose asset it scans.</summary>
public partial class WindowsClusterLogManager
{
    /// <summary>The Windows cluster log section of an agent or push scan: a row per event read through the asset's cluster node
    /// (its tblWindowsClusterNode row, which the scan's cluster section stores), its text's tblNtlogMessage row (NtlogMessage, as the
    /// scan's reading set it), stamped with the section's scan date; none when the asset is no cluster node.</summary>
    public void SaveWindowsClusterLogsOfAsset(PrineMex.Domain.WindowsCluster.WindowsClusterLogScanResult windowsClusterLogs, object assetIdNumeric, IDbContext dbContext, System.DateTime startDate)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        foreach (var log in windowsClusterLogs.Logs)
        {
            db.ExecuteNonQuery(conn, "INSERT INTO tblWindowsClusterLog (WindowsClusterNodeScannedId, EventMessageId, TimeGenerated) " +
                                     "SELECT WindowsClusterNodeId, @MessageID, @Date FROM tblWindowsClusterNode WHERE AssetId = @AssetID",
                db.NewDBParameter("@AssetID", assetIdNumeric), db.NewDBParameter("@MessageID", log.NtlogMessage), db.NewDBParameter("@Date", startDate));
        }
    }

    private const string OfServer = "DELETE l FROM tblWindowsClusterLog l JOIN tblWindowsClusterNode n ON n.WindowsClusterNodeId = l.WindowsClusterNodeScannedId " +
                                    "JOIN tblAssets a ON a.AssetID = n.AssetId WHERE a.Scanserver = @Server";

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

    /// <summary>The rows read through the given nodes (their event texts go with the cleanup's purge of unused tblNtlogMessage rows).</summary>
    public void RemoveAndCleanupWindowsClusterLogsForWindowsClusterNodeIds(object windowsClusterNodeIds, IDbContext dbContext)
    {
        var ids = ((IEnumerable<int>)windowsClusterNodeIds).ToList();
        if (ids.Count == 0) return;
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "DELETE FROM tblWindowsClusterLog WHERE WindowsClusterNodeScannedId IN (" + string.Join(",", ids.Select((_, i) => "@Id" + i)) + ")",
            ids.Select((id, i) => db.NewDBParameter("@Id" + i, id)).ToArray());
    }

    /// <summary>The rows read through a node that is the guest asset of the Hyper-V guest.</summary>
    public void CleanupWindowsClusterLogForHyperVGuestId(int value, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "DELETE l FROM tblWindowsClusterLog l JOIN tblWindowsClusterNode n ON n.WindowsClusterNodeId = l.WindowsClusterNodeScannedId " +
                                 "JOIN tblHyperVGuest g ON g.GuestAssetId = n.AssetId WHERE g.HyperVGuestID = @Id", db.NewDBParameter("@Id", value));
    }

    public void RemoveByWindowsClusterId(object id, IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "DELETE l FROM tblWindowsClusterLog l JOIN tblWindowsClusterNode n ON n.WindowsClusterNodeId = l.WindowsClusterNodeScannedId " +
                                 "WHERE n.WindowsClusterId = @Id", db.NewDBParameter("@Id", id));
    }
}
