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

        // WR-3 (W4): the asset's Intune pages (Asset/Intune/IntuneApplications.aspx, IntuneDeviceDetails.aspx)
        /// <summary>The applications installed on the devices of asset <paramref name="assetId"/>, by name and version.</summary>
        public List<IntuneApplication> GetApplicationsForDeviceByAssetId(int assetId) =>
            Utils.DataTableToList<IntuneApplication>(_repository0.GetApplicationsByAssetId(assetId));

        /// <summary>The Intune devices that are asset <paramref name="assetId"/> (one per Intune tenant that manages it).</summary>
        public List<IntuneDevice> GetIntuneDevicesForAssetId(int assetId) =>
            Utils.DataTableToList<IntuneDevice>(_repository0.GetDevicesByAssetId(assetId));
    }
}
