using System.Collections.Generic;
using System.Linq;
using LS.Models.Intune;

namespace LS.Controllers.Intune
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).</summary>
    public class IntuneController
    {
        private readonly LS.DAL.IntuneRepository _repository0;

        public IntuneController(LS.DAL.IntuneRepository repository0) { _repository0 = repository0; }

        /// <summary>The device <paramref name="deviceId"/> (the asset's IntuneDeviceId); null when there is none.</summary>
        public IntuneDevice GetIntuneDeviceForDeviceId(int deviceId) => Utils.DataTableToList<IntuneDevice>(_repository0.GetDeviceById(deviceId)).FirstOrDefault();

        /// <summary>The remote actions run on the devices of asset <paramref name="assetId"/>, latest first.</summary>
        public List<IntuneDeviceActionResult> GetDeviceActionResultsForDeviceByAssetId(int assetId) =>
            Utils.DataTableToList<IntuneDeviceActionResult>(_repository0.GetDeviceActionResultsByAssetId(assetId));
    }
}
