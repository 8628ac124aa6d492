using System;
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;

namespace PrineMex.DL.Repositories;

/// <summary>tblDeviceFingerPrint: each device's fingerprint by MAC address with the asset it belongs to and when it was last seen;
/// tblDeviceFingerPrintData: what the scans captured of it per protocol.</summary>
public partial class DeviceFingerPrintRepository : PrineMex.IDL.Mac.IDeviceFingerPrintRepository, IRepository
{
    /// <summary>Fingerprints last seen before the date (or never) whose asset is gone (or never was), with their captured data of
    /// that age; the number of fingerprints removed.</summary>
    int PrineMex.IDL.Recognition.ICanRemoveOldAndUnlinked.RemoveOldAndUnlinked(DateTime arg0, IDbContext context)
    {
        var (db, conn) = AssetMacAddressManager.Open(context);
        var removed = db.ExecuteNonQuery(conn, "DELETE FROM tblDeviceFingerPrint WHERE (Lastseen IS NULL OR Lastseen < @Date) " +
                                               "AND NOT EXISTS (SELECT 1 FROM tblAssets a WHERE a.AssetID = tblDeviceFingerPrint.AssetId)", db.NewDBParameter("@Date", arg0));
        db.ExecuteNonQuery(conn, "DELETE FROM tblDeviceFingerPrintData WHERE (Lastchanged IS NULL OR Lastchanged < @Date) " +
                                 "AND NOT EXISTS (SELECT 1 FROM tblDeviceFingerPrint f WHERE f.MacAddress = tblDeviceFingerPrintData.MacAddress)", db.NewDBParameter("@Date", arg0));
        return removed;
    }

    /// <summary>The HTTP user agents (data captured over HTTP) older than the recognition data's 14 days; the number removed.</summary>
    int PrineMex.IDL.Mac.IDeviceFingerPrintRepository.RemoveOldHua(IDbContext dbContext)
    {
        var (db, conn) = AssetMacAddressManager.Open(dbContext);
        return db.ExecuteNonQuery(conn, "DELETE FROM tblDeviceFingerPrintData WHERE Protocol = @Http AND (Lastchanged IS NULL OR Lastchanged < DATE_SUB(NOW(), INTERVAL 14 DAY))",
            db.NewDBParameter("@Http", (int)Miletra.PassiveScanning.Domain.CaptureProtocol.Http));
    }
}
