using System;
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;

namespace PrineMex.DL.Repositories;

/// <summary>tsysRecognitionQueue: the assets waiting to be sent for device recognition (by priority, since when).</summary>
public partial class SystemRecognitionQueueRepository : PrineMex.IDL.Recognition.ISystemRecognitionQueueRepository, IRepository
{
    /// <summary>Queue items queued before the date whose asset is gone; the number removed.</summary>
    int PrineMex.IDL.Recognition.ICanRemoveOldAndUnlinked.RemoveOldAndUnlinked(DateTime arg0, IDbContext context)
    {
        var (db, conn) = AssetMacAddressManager.Open(context);
        return db.ExecuteNonQuery(conn, "DELETE FROM tsysRecognitionQueue WHERE (Queued IS NULL OR Queued < @Date) " +
                                        "AND NOT EXISTS (SELECT 1 FROM tblAssets a WHERE a.AssetID = tsysRecognitionQueue.AssetID)", db.NewDBParameter("@Date", arg0));
    }
}
