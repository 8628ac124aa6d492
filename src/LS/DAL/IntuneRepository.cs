using System.Data;

namespace LS.DAL
{
    /// <summary>Data access of one asset source, handed to AssetController (the user page's General tab builds it); its queries come with the pages that run them.</summary>
    public class IntuneRepository
    {
        // WR-3b: the asset page's Intune summary and device action results
        public DataTable GetDeviceById(int deviceId) =>
            DB.ExecuteDataset("SELECT * FROM tblIntuneDevice WHERE Id = @id", DB.NewDBParameter("@id", deviceId));

        public DataTable GetDeviceActionResultsByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT r.* FROM tblIntuneDeviceActionResult r JOIN tblIntuneDevice d ON d.Id = r.IntuneDeviceId WHERE d.AssetId = @assetId" +
                              " ORDER BY r.LastUpdatedDateTime DESC", DB.NewDBParameter("@assetId", assetId));

        // WR-3 (W4): the asset's Intune applications and device details
        public DataTable GetApplicationsByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT DISTINCT a.Id, a.DisplayName, a.Version, a.SizeInByte FROM tblIntuneApplication a " +
                              "JOIN tblIntuneDeviceApplication da ON da.IntuneApplicationId = a.Id JOIN tblIntuneDevice d ON d.Id = da.IntuneDeviceId " +
                              "WHERE d.AssetId = @assetId ORDER BY a.DisplayName, a.Version", DB.NewDBParameter("@assetId", assetId));

        public DataTable GetDevicesByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT * FROM tblIntuneDevice WHERE AssetId = @assetId ORDER BY Id", DB.NewDBParameter("@assetId", assetId));
    }
}
