namespace LS.Controllers.HyperV
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).</summary>
    public class HyperVGuestController
    {
        private readonly LS.DAL.HyperV.HyperVGuestRepository _repository0;
        private readonly LS.DAL.Windows.WindowsClusterLogRepository _repository1;
        private readonly LS.DAL.HyperV.HyperVLogRepository _repository2;

        public HyperVGuestController(LS.DAL.HyperV.HyperVGuestRepository repository0, LS.DAL.Windows.WindowsClusterLogRepository repository1, LS.DAL.HyperV.HyperVLogRepository repository2) { _repository0 = repository0; _repository1 = repository1; _repository2 = repository2; }

        /// <summary>The Hyper-V guests whose own asset is <paramref name="assetId"/> (the guest's Hyper-V and cluster log sections).</summary>
        public System.Collections.Generic.List<LS.Models.HyperV.HyperVGuest> GetHyperVGuestsByGuestAssetId(int assetId) =>
            Utils.DataTableToList<LS.Models.HyperV.HyperVGuest>(_repository0.GetHyperVGuestsByGuestAssetId(assetId));
    }
}
