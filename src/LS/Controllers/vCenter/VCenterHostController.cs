using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Models.vCenter;

namespace LS.Controllers.vCenter
{
    /// <summary>The ESXi hosts the vCenter scan stored (tblVmwareInfo) and what hangs off a host: guests, datastores, networks.</summary>
    public class VCenterHostController
    {
        private readonly VmwareRepository _repository;

        public VCenterHostController(VmwareRepository repository) => _repository = repository;

        /// <summary>The host of asset <paramref name="assetId"/>; null when the asset is no scanned host.</summary>
        public Esxi GetHostByAssetId(int assetId) => Utils.DataTableToList<Esxi>(_repository.GetHostByAssetId(assetId)).FirstOrDefault();

        /// <summary>What host <paramref name="hostId"/> reports of its own product; null when the scan stored none.</summary>
        public VmwareProductInfo GetProductInfoByHostId(int hostId) =>
            Utils.DataTableToList<VmwareProductInfo>(_repository.GetProductInfoByHostId(hostId)).FirstOrDefault();

        public List<VirtualMachine> GetGuestsByHostId(int hostId, bool orderByName) =>
            Utils.DataTableToList<VirtualMachine>(_repository.GetGuestsByHostId(hostId, orderByName));

        public List<Datastore> GetDatastoresByHostId(int hostId, bool orderByName) =>
            Utils.DataTableToList<Datastore>(_repository.GetDatastoresByHostId(hostId, orderByName));

        /// <summary>The host's network devices, one row per switch port each was seen on (columns as the VMware summary reads them).</summary>
        public DataTable GetDbNetworksByHostId(int hostId) => _repository.GetNetworksByHostId(hostId);

        /// <summary>Each datastore that several hosts hold (InternalKey) with each holding host's AssetID and AssetName.</summary>
        public DataTable GetDuplicateDataStoreIdAssetIdCombination() => _repository.GetDuplicateDataStoreIdAssetIdCombination();
    }
}
