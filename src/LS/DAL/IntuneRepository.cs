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
    }
}
