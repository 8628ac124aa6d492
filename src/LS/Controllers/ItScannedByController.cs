using System;
using LS.DAL;
using LS.Models.It;

namespace LS.Controllers
{
    public class ItScannedByController
    {
        private readonly ItScannedByRepository _repository;

        public ItScannedByController(ItScannedByRepository repository) => _repository = repository;

        /// <summary>The sensor that scanned the asset last; null when no IT sensor has.</summary>
        public ItScannedBy GetScannedByAssetId(int assetId)
        {
            var rows = _repository.GetScannedByAssetId(assetId);
            if (rows.Rows.Count == 0) return null;
            var row = rows.Rows[0];
            return new ItScannedBy
            {
                SensorId = Utils.FixDbNull<Guid>(row["SensorId"]), SensorName = Utils.FixDbNull<string>(row["SensorName"]),
                LastScan = Utils.FixDbNull<DateTime?>(row["LastScan"]),
            };
        }
    }
}
