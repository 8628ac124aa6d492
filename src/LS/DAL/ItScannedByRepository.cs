using System.Data;

namespace LS.DAL
{
    /// <summary>The IT sensors' scan records of an asset (tblITScannedBy).</summary>
    public class ItScannedByRepository
    {
        public DataTable GetScannedByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT SensorId, SensorName, LastScan FROM tblITScannedBy WHERE AssetId = @assetid ORDER BY LastScan DESC LIMIT 1",
                DB.NewDBParameter("@assetid", assetId));
    }
}
