namespace LS.Controllers.VMwareWorkspaceOneUem
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).</summary>
    public class VMwareWorkspaceOneUemController
    {

        private readonly LS.DAL.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemRepository _repository;

        public VMwareWorkspaceOneUemController() : this(new LS.DAL.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemRepository()) { }

        public VMwareWorkspaceOneUemController(LS.DAL.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemRepository repository) { _repository = repository; }

        /// <summary>The device of asset <paramref name="assetId"/>; null when the asset is none.</summary>
        public LS.Models.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice GetVMwareWorkspaceOneUEMDeviceForAssetId(int assetId) =>
            System.Linq.Enumerable.FirstOrDefault(Utils.DataTableToList<LS.Models.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemDevice>(_repository.GetDeviceByAssetId(assetId)));

        // WR-3 (W4): the asset's applications page (Asset/VMwareWorkspaceOneUEM/VMwareWorkspaceOneUEMApplications.aspx)
        /// <summary>The applications on the device that is asset <paramref name="assetId"/>, by name.</summary>
        public System.Collections.Generic.List<LS.Models.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemApplication> GetVMwareWorkspaceOneUEMApplicationsForDeviceByAssetId(int assetId) =>
            Utils.DataTableToList<LS.Models.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemApplication>(_repository.GetApplicationsByAssetId(assetId));
    }
}
