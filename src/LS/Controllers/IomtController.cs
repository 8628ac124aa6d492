using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Models.Iomt;

namespace LS.Controllers
{
    /// <summary>A medical device's passive scan results for the asset page's IoMT section.</summary>
    public class IomtController
    {
        private readonly IomtRepository _repository;

        public IomtController(IomtRepository repository) => _repository = repository;

        /// <summary>The sensor that scanned the asset last; null when none has.</summary>
        public IomtScannedBy GetScannedByAssetId(int assetId) => Utils.DataTableToList<IomtScannedBy>(_repository.GetScannedByAssetId(assetId)).FirstOrDefault();

        /// <summary>The protocols the device was heard on, by name.</summary>
        public List<string> GetProtocolsByAssetId(int assetId) =>
            _repository.GetProtocolsByAssetId(assetId).Rows.Cast<DataRow>().Select(r => r["Protocol"].ToString()).ToList();

        /// <summary>What the scan read from the device, by name.</summary>
        public List<IomtField> GetIomtFieldsByAssetId(int assetId) => Utils.DataTableToList<IomtField>(_repository.GetIomtFieldsByAssetId(assetId));
    }
}
