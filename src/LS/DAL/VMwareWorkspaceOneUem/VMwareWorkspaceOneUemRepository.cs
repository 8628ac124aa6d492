namespace LS.DAL.VMwareWorkspaceOneUem
{
    /// <summary>Data access of the Workspace ONE UEM asset source, handed to VMwareWorkspaceOneUemController (the asset page's
    /// network section builds it); its queries come with the pages that run them.</summary>
    public class VMwareWorkspaceOneUemRepository
    {
        // WR-3b: the asset page's Workspace ONE UEM summary
        public System.Data.DataTable GetDeviceByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT * FROM tblAirWatchDevice WHERE AssetId = @assetId", DB.NewDBParameter("@assetId", assetId));

        // WR-3 (W4): the asset's Workspace ONE UEM applications
        public System.Data.DataTable GetApplicationsByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT a.* FROM tblAirWatchApplication a JOIN tblAirWatchDevice d ON d.AirWatchDeviceId = a.AirWatchDeviceId " +
                              "WHERE d.AssetId = @assetId ORDER BY a.Name, a.Version", DB.NewDBParameter("@assetId", assetId));
    }
}
