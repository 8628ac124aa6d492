namespace LS.Controllers.Sccm
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).</summary>
    public class SccmController
    {
        private readonly LS.DAL.SccmRepository _repository0;

        public SccmController(LS.DAL.SccmRepository repository0) { _repository0 = repository0; }

        /// <summary>The asset's SCCM record (tblSccmAsset), or null when SCCM has not scanned it (the configuration menu then
        /// leaves its SCCM tab out).</summary>
        public LS.Models.Sccm.SccmAsset GetSccmInfoByAssetId(int assetId) =>
            _repository0.HasSccmAsset(assetId) ? new LS.Models.Sccm.SccmAsset { AssetId = assetId } : null;

        /// <summary>The SCCM server that is asset <paramref name="assetId"/>; null when the asset is none.</summary>
        public LS.Models.Sccm.SccmServer GetSccmServerByAssetId(int assetId) =>
            System.Linq.Enumerable.FirstOrDefault(Utils.DataTableToList<LS.Models.Sccm.SccmServer>(_repository0.GetSccmServerByAssetId(assetId)));
    }
}
