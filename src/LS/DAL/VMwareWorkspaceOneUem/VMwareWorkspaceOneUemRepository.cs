namespace LS.DAL.VMwareWorkspaceOneUem
{
    /// <summary>Data access of the Workspace ONE UEM asset source, handed to VMwareWorkspaceOneUemController (the asset page's
    /// network section builds it); its queries come with the pages that run them.</summary>
    public class VMwareWorkspaceOneUemRepository
    {
        // WR-3b: the asset page's Workspace ONE UEM summary
        public System.Data.DataTable GetDeviceByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT * FROM tblAirWatchDevice WHERE AssetId = @assetId", DB.NewDBParameter("@assetId", assetId));
    }
}
