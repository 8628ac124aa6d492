using System.Data;

namespace LS.DAL
{
    /// <summary>What the sensors' passive scans of medical devices stored (tblIomtScannedBy, tblIomtScannedByPassiveProtocol,
    /// tblIomtDevice, tblIomtDeviceExtendedInformation).</summary>
    public class IomtRepository
    {
        public DataTable GetScannedByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT SensorId, SensorName, LastScan FROM tblIomtScannedBy WHERE AssetId = @assetid ORDER BY LastScan DESC LIMIT 1",
                DB.NewDBParameter("@assetid", assetId));

        public DataTable GetProtocolsByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT DISTINCT p.Protocol FROM tblIomtScannedByPassiveProtocol p JOIN tblIomtScannedBy s ON s.Id = p.IomtScannedById" +
                              " WHERE s.AssetId = @assetid ORDER BY p.Protocol", DB.NewDBParameter("@assetid", assetId));

        public DataTable GetIomtFieldsByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT e.`Key` AS Name, e.`Value` AS Value FROM tblIomtDeviceExtendedInformation e JOIN tblIomtDevice d ON d.Id = e.IomtDeviceId" +
                              " WHERE d.AssetId = @assetid ORDER BY e.`Key`", DB.NewDBParameter("@assetid", assetId));
    }
}
