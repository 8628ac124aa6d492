using System.Linq;
using LS.DAL;
using LS.Models.vCenter;

namespace LS.Controllers.vCenter
{
    /// <summary>The ESXi clusters the vCenter scan stored (tblVmwareEsxiClusters).</summary>
    public class VCenterHostClusterController
    {
        private readonly VmwareRepository _repository;

        public VCenterHostClusterController(VmwareRepository repository) => _repository = repository;

        /// <summary>The cluster <paramref name="clusterId"/>; null when there is none.</summary>
        public EsxiCluster GetClusterByClusterId(int clusterId) => Utils.DataTableToList<EsxiCluster>(_repository.GetHostClusterById(clusterId)).FirstOrDefault();
    }
}
