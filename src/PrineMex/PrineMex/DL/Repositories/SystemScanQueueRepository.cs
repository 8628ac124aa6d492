using System.Collections.Generic;
using System.Data;
using System.Linq;
using Miletra.EF.Toolkit;
using PrineMex.DeviceDiscovery;

namespace PrineMex.DL.Repositories;

/// <summary>tsysscanqueue: targets queued for a scanning server's rescan service (AssetRescanService).</summary>
public partial class SystemScanQueueRepository
{
    public void AddAndSave(SystemScanQueue arg0, IDbContext dbContext) => AddRangeAndSave([arg0], dbContext);

    public void AddRangeAndSave(List<SystemScanQueue> newQueueItems, IDbContext dbContext)
    {
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(dbContext);
        foreach (var item in newQueueItems)
            db.ExecuteNonQuery(conn, "INSERT INTO tsysscanqueue (ServerName, ScanTarget, Type) VALUES (@ServerName, @ScanTarget, @Type)",
                db.NewDBParameter("@ServerName", (object)item.ServerName ?? System.DBNull.Value), db.NewDBParameter("@ScanTarget", item.ScanTarget),
                db.NewDBParameter("@Type", System.Convert.ToInt32(item.Type)));
    }

    public IEnumerable<SystemScanQueue> GetAllAsNoTracking(IDbContext dbContext)
    {
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(dbContext);
        using var rows = db.ExecuteDataset(conn, "SELECT ServerName, ScanTarget, Type FROM tsysscanqueue");
        return rows.Rows.Cast<DataRow>().Select(row => new SystemScanQueue
        {
            ServerName = row["ServerName"] as string, ScanTarget = row["ScanTarget"].ToString(), Type = (ScanQueueType)System.Convert.ToInt32(row["Type"])
        }).ToList();
    }
}

/// <summary>The scans in progress or waiting on the scanning servers (tsysCurrentScans, the web console's scanning queue).</summary>
public partial class ScanningQueueStatusRepository
{
    public IEnumerable<PrineMex.IDL.Lec.ScanningQueueStatus> GetAllAsNoTracking(IDbContext dbContext)
    {
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(dbContext);
        using var rows = db.ExecuteDataset(conn, "SELECT target FROM tsysCurrentScans WHERE target IS NOT NULL");
        return rows.Rows.Cast<DataRow>().Select(row => new PrineMex.IDL.Lec.ScanningQueueStatus { Target = row["target"].ToString() }).ToList();
    }
}
