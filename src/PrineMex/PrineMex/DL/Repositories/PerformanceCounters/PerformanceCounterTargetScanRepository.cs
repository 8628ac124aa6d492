using Miletra.EF.Toolkit;
using PrineMex.IDL.PerformanceCounters;

namespace PrineMex.DL.Repositories;

/// <summary>A performance target's scan row of one scanning server (tsysPerformanceCounterTargetScans: last scan, error text).</summary>
public partial class PerformanceCounterTargetScanRepository
{
    void IPerformanceCounterTargetScanRepository.AddOrUpdateAndSave(PerformanceCounterTargetScan performanceCounterTargetScan, IDbContext dbContext)
    {
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(dbContext);
        db.ExecuteNonQuery(conn, "INSERT INTO tsysPerformanceCounterTargetScans (PerformanceCounterTargetId, ScanServer, Lastscanned, ErrorText) " +
                                 "VALUES (@Id, @ScanServer, @Lastscanned, @ErrorText) ON DUPLICATE KEY UPDATE Lastscanned = @Lastscanned, ErrorText = @ErrorText",
            db.NewDBParameter("@Id", performanceCounterTargetScan.PerformanceCounterTargetId), db.NewDBParameter("@ScanServer", performanceCounterTargetScan.ScanServer),
            db.NewDBParameter("@Lastscanned", performanceCounterTargetScan.Lastscanned ?? System.DBNull.Value),
            db.NewDBParameter("@ErrorText", (object)performanceCounterTargetScan.ErrorText ?? System.DBNull.Value));
    }
}
