namespace LS.DAL
{
    /// <summary>Data access of one asset source, handed to AssetController (the user page's General tab builds it); its queries come with the pages that run them.</summary>
    public class SccmRepository
    {
        // WR-3b: the SCCM configuration menu (Asset/SCCM/Sccm.master)
        public System.Data.DataTable GetSccmServerByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT SccmServerId, AssetId FROM tblSccmServer WHERE AssetId = @assetId", DB.NewDBParameter("@assetId", assetId));

        // the asset's SCCM record (the configuration menu's SCCM tab, the SCCM sections of Asset/SCCM/SummarySections)
        public System.Data.DataTable GetSccmAsset(int assetId) =>
            DB.ExecuteDataset("SELECT * FROM tblSccmAsset WHERE AssetID = @assetId", DB.NewDBParameter("@assetId", assetId));

        public System.Data.DataTable GetSccmSoftware(int sccmAssetId) =>
            DB.ExecuteDataset("SELECT Name, Publisher, Version FROM tblSccmSoftware WHERE SccmAssetId = @id ORDER BY Name", DB.NewDBParameter("@id", sccmAssetId));

        public System.Data.DataTable GetSccmNetworkAdapters(int sccmAssetId) =>
            DB.ExecuteDataset("SELECT Name, MacAddress, IpAddress, DefaultIpGateway, DhcpEnabled FROM tblSccmNetworkAdapter WHERE SccmAssetId = @id ORDER BY Name",
                DB.NewDBParameter("@id", sccmAssetId));

        public System.Data.DataTable GetSccmSites(int sccmServerId) =>
            DB.ExecuteDataset("SELECT * FROM tblSccmSite WHERE SccmServerId = @id ORDER BY Name", DB.NewDBParameter("@id", sccmServerId));

        public System.Data.DataTable GetSccmSite(int sccmSiteId) =>
            DB.ExecuteDataset("SELECT * FROM tblSccmSite WHERE SccmSiteId = @id", DB.NewDBParameter("@id", sccmSiteId));

        public System.Data.DataTable GetAssetsForSccmSiteId(int sccmSiteId) =>
            DB.ExecuteDataset("SELECT tblAssets.AssetID AS AssetId, s.Name, s.OperatingSystemNameandVersion, s.PcModel FROM tblSccmAsset s " +
                "LEFT JOIN tblAssets ON tblAssets.AssetID = s.AssetID WHERE s.SccmSiteId = @id ORDER BY s.Name", DB.NewDBParameter("@id", sccmSiteId));
    }
}
