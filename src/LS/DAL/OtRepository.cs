using System.Data;

namespace LS.DAL
{
    /// <summary>Data access of one asset source, handed to AssetController (the user page's General tab builds it) and to the OT summary
    /// section (Asset/Summary/Ot.aspx): an OT module's bus configuration and how the asset was scanned.</summary>
    public class OtRepository
    {
        public object GetBusConfigIdByAssetId(int assetId) =>
            DB.ExecuteScalar("SELECT BusConfigId FROM tblOTModule WHERE AssetId = @assetid", DB.NewDBParameter("@assetid", assetId));

        public DataTable GetScannedBy(int assetId) =>
            DB.ExecuteDataset("SELECT tblOTScannedBy.SensorId, tblOTScannedBy.SensorName, tblOTScannedBy.ScanTargetName, tblOTScannedBy.ProtocolName, " +
                              "tblOTScannedBy.Port, tblOTScannedBy.LastScan FROM tblOTScannedBy WHERE tblOTScannedBy.AssetId = @assetid " +
                              "ORDER BY tblOTScannedBy.LastScan DESC LIMIT 1", DB.NewDBParameter("@assetid", assetId));
    }
}
