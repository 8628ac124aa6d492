using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Models.vCenter;

namespace LS.Controllers.vCenter
{
    /// <summary>A vCenter the scan stored (tblVmwareVcenters) and what its datacenters hold.</summary>
    public class VCenterController
    {
        private readonly VmwareRepository _repository;

        public VCenterController(VmwareRepository repository) => _repository = repository;

        /// <summary>The product the vCenter of asset <paramref name="assetId"/> reports; null when the asset is no scanned vCenter.</summary>
        public VmwareProductInfo GetCenterProductInfoByAssetId(int assetId) =>
            Utils.DataTableToList<VmwareProductInfo>(_repository.GetProductInfoByVCenterAssetId(assetId)).FirstOrDefault();

        public List<DataCenter> GetDataCentersByVCenterId(int vcenterId, bool orderByName) =>
            Utils.DataTableToList<DataCenter>(_repository.GetDataCentersByVCenterId(vcenterId, orderByName));

        public List<EsxiCluster> GetHostClustersByVCenterId(int vcenterId) => Utils.DataTableToList<EsxiCluster>(_repository.GetHostClustersByVCenterId(vcenterId));

        public List<DatastoreCluster> GetDatastoreClustersByVCenterId(int vcenterId) =>
            Utils.DataTableToList<DatastoreCluster>(_repository.GetDatastoreClustersByVCenterId(vcenterId));

        public List<Esxi> GetHostsByVCenterId(int vcenterId) => Utils.DataTableToList<Esxi>(_repository.GetHostsByVCenterId(vcenterId));

        public List<Datastore> GetDatastoresByVCenterId(int vcenterId) => Utils.DataTableToList<Datastore>(_repository.GetDatastoresByVCenterId(vcenterId));

        /// <summary>The network devices of the vCenter's hosts (columns as the VMware summary reads them).</summary>
        public DataTable GetNetworksByVCentertId(int vcenterId) => _repository.GetNetworksByVCenterId(vcenterId);

        /// <summary>Each datastore that several hosts hold (InternalKey) with each holding host's AssetID and AssetName.</summary>
        public DataTable GetDuplicateDataStoreIdAssetIdCombination() => _repository.GetDuplicateDataStoreIdAssetIdCombination();
    }
}
