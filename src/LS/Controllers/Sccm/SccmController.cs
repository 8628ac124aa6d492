namespace LS.Controllers.Sccm
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).</summary>
    public class SccmController
    {
        private readonly LS.DAL.SccmRepository _repository0;

        public SccmController(LS.DAL.SccmRepository repository0) { _repository0 = repository0; }

        /// <summary>The asset's SCCM record (tblSccmAsset), or null when SCCM has not scanned it (the configuration menu then
        /// leaves its SCCM tab out).</summary>
        public LS.Models.Sccm.SccmAsset GetSccmInfoByAssetId(int assetId)
        {
            var asset = System.Linq.Enumerable.FirstOrDefault(Utils.DataTableToList<LS.Models.Sccm.SccmAsset>(_repository0.GetSccmAsset(assetId)));
            if (asset == null) return null;
            asset.SccmSoftwares = Utils.DataTableToList<LS.Models.Sccm.SccmSoftware>(_repository0.GetSccmSoftware(asset.SccmAssetId));
            asset.SccmNetworkAdapters = Utils.DataTableToList<LS.Models.Sccm.SccmNetworkAdapter>(_repository0.GetSccmNetworkAdapters(asset.SccmAssetId));
            return asset;
        }

        /// <summary>The SCCM server that is asset <paramref name="assetId"/> with its sites; null when the asset is none.</summary>
        public LS.Models.Sccm.SccmServer GetSccmServerByAssetId(int assetId)
        {
            var server = System.Linq.Enumerable.FirstOrDefault(Utils.DataTableToList<LS.Models.Sccm.SccmServer>(_repository0.GetSccmServerByAssetId(assetId)));
            if (server != null) server.SccmSites = Utils.DataTableToList<LS.Models.Sccm.SccmSite>(_repository0.GetSccmSites(server.SccmServerId));
            return server;
        }

        /// <summary>The site <paramref name="sccmSiteId"/>; an empty site when there is none.</summary>
        public LS.Models.Sccm.SccmSite GetSccmSiteInfoBySccmSiteId(int sccmSiteId) =>
            System.Linq.Enumerable.FirstOrDefault(Utils.DataTableToList<LS.Models.Sccm.SccmSite>(_repository0.GetSccmSite(sccmSiteId))) ?? new LS.Models.Sccm.SccmSite();

        /// <summary>The SCCM assets of site <paramref name="sccmSiteId"/> (AssetId null when the console's asset is gone), Name,
        /// OperatingSystemNameandVersion, PcModel.</summary>
        public System.Data.DataTable GetAssetsForSccmSiteId(int sccmSiteId) => _repository0.GetAssetsForSccmSiteId(sccmSiteId);
    }
}
