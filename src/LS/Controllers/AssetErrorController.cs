using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.Assets;

namespace LS.Controllers
{
    /// <summary>An asset's scan errors for Asset/asset_errors.aspx, newest first.</summary>
    public class AssetErrorController
    {
        private readonly LS.DAL.AssetErrorRepository _repository;

        public AssetErrorController(LS.DAL.AssetErrorRepository repository) { _repository = repository; }

        public List<AssetError> GetAll(int assetId) =>
            _repository.GetAll(assetId).Rows.Cast<DataRow>().Select(r => new AssetError
            {
                ErrorId = Convert.ToInt32(r["ErrorID"]), AssetId = Convert.ToInt32(r["AssetID"]), CfgName = r["CFGname"] as string,
                ErrorText = r["Errortext"] as string, ErrorType = Utils.FixDbNull<int>(r["ErrorType"]), LastChanged = Convert.ToDateTime(r["LastChanged"]),
            }).ToList();
    }
}
