// [SVC-1] The assets waiting to be sent for device recognition (tsysRecognitionQueue: the asset, its priority, since when), as
// device discovery queues the assets it makes.
using System.Collections.Generic;
using System.Linq;
using Miletra.EF.Toolkit;

namespace PrineMex.BL.Recognition;

public partial class RecognitionQueueManager : PrineMex.IBL.Recognition.IRecognitionQueueManager
{
    /// <summary>Queues each of these assets that exists and is not queued yet, with the priority, in one statement.</summary>
    public void TryEnqueueAssets(IEnumerable<int> arg0, PrineMex.IBL.Recognition.RecognitionQueuePriority high, IDbContext ctx)
    {
        var ids = arg0.Distinct().ToList();
        if (ids.Count == 0)
            return;
        var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(ctx);
        var parameters = ids.Select((id, i) => db.NewDBParameter("@A" + i, id)).Append(db.NewDBParameter("@Priority", (int)high)).ToArray();
        db.ExecuteNonQuery(conn, "INSERT INTO tsysRecognitionQueue (AssetID, Priority, Queued) SELECT a.AssetID, @Priority, GETDATE() FROM tblAssets a " +
                                 $"WHERE a.AssetID IN ({string.Join(", ", ids.Select((_, i) => "@A" + i))}) AND NOT EXISTS (SELECT 1 FROM tsysRecognitionQueue q WHERE q.AssetID = a.AssetID)", parameters);
    }
}
