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

    /// <summary>The Windows scan's cluster log section (behind its licence check): the events the failover cluster service logged on the
    /// node (Win32_NTLogEvent of the source Microsoft-Windows-FailoverClustering) since the latest row read through it, over WMI at the
    /// node asset's address, a row each under the node with its text's tblNtlogMessage row; nothing for an asset that is no node
    /// (no node row). A node WMI does not reach with the credentials keeps its rows; the error is logged.</summary>
    public void ScanWindowsClusterLogs(List<PrineMex.Domain.SystemCredential> systemCredentials, PrineMex.Domain.WindowsCluster.WindowsClusterNode connectionNode, System.DateTime databaseTime, PrineMex.DL.DatabaseContext ctx)
    {
        if (connectionNode?.AssetId == null) return;
        var (db, conn) = AssetMacAddressManager.Open(ctx);
        using var node = db.ExecuteDataset(conn, "SELECT n.WindowsClusterNodeId, a.IPAddress, a.AssetName, (SELECT MAX(l.TimeGenerated) FROM tblWindowsClusterLog l " +
            "WHERE l.WindowsClusterNodeScannedId = n.WindowsClusterNodeId) AS LastEvent FROM tblWindowsClusterNode n JOIN tblAssets a ON a.AssetID = n.AssetId " +
            "WHERE n.AssetId = @AssetId AND n.WindowsClusterId = @ClusterId", db.NewDBParameter("@AssetId", connectionNode.AssetId), db.NewDBParameter("@ClusterId", connectionNode.WindowsClusterId));
        if (node.Rows.Count == 0) return;
        var row = node.Rows[0];
        List<PrineMex.Utilities.Wmi.WmiResultDictionary> events;
        try
        {
            events = PrineMex.BL.HyperV.HyperVLogManager.ReadEvents(row["IPAddress"] as string, systemCredentials, "Microsoft-Windows-FailoverClustering", row["LastEvent"] as System.DateTime?);
        }
        catch (System.Exception e)
        {
            PrineMex.Logging.Logger.Error("Windows cluster log scan through " + row["AssetName"] + " (" + row["IPAddress"] + ") failed", e);
            return;
        }
        foreach (var result in events)
        {
            PrineMex.BL.HyperV.HyperVLogManager.SaveEvent(db, conn, "INSERT INTO tblWindowsClusterLog (WindowsClusterNodeScannedId, EventMessageId, Logfile, Eventtype, Eventcode, Sourcename, " +
                "TimeGenerated) VALUES (@Scanned, @MessageID, @Logfile, @Eventtype, @Eventcode, @Sourcename, @Date)", row["WindowsClusterNodeId"], result, databaseTime);
        }
    }

    public void ScanWindowsClusterLogs(List<PrineMex.Domain.SystemCredential> systemCredentials, PrineMex.Domain.WindowsCluster.WindowsClusterNode connectionNode, object databaseTime, PrineMex.DL.DatabaseContext ctx) =>
        ScanWindowsClusterLogs(systemCredentials, connectionNode, System.Convert.ToDateTime(databaseTime), ctx);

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
