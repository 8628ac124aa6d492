using System.Linq;
using LS.DAL;
using LS.Models.vCenter;

namespace LS.Controllers.vCenter
{
    /// <summary>The datacenters the vCenter scan stored (tblVmwareDatacenters).</summary>
    public class VCenterDataCenterController
    {
        private readonly VmwareRepository _repository;

        public VCenterDataCenterController(VmwareRepository repository) => _repository = repository;

        /// <summary>The datacenter <paramref name="datacenterId"/>; null when there is none.</summary>
        public DataCenter GetDataCenterByDataCenterId(int datacenterId) =>
            Utils.DataTableToList<DataCenter>(_repository.GetDataCenterById(datacenterId)).FirstOrDefault();
    }
}
