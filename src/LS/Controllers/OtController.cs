using System;
using LS.Models.Ot;

namespace LS.Controllers
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).</summary>
    public class OtController
    {
        private readonly LS.DAL.OtRepository _repository0;

        public OtController(LS.DAL.OtRepository repository0) { _repository0 = repository0; }

        /// <summary>The bus configuration the asset's OT module sits in: DBNull when the module is in the main module's own
        /// configuration, null when the asset has no OT module.</summary>
        public object GetBusConfigIdByAssetId(int assetId) => _repository0.GetBusConfigIdByAssetId(assetId);

        /// <summary>The last scan of the OT asset recorded for the asset itself; null when there is none.</summary>
        public OtScannedBy GetScannedBy(int assetId)
        {
            var rows = _repository0.GetScannedBy(assetId);
            if (rows.Rows.Count == 0) return null;
            var r = rows.Rows[0];
            return new OtScannedBy
            {
                SensorId = Utils.FixDbNull<Guid>(r["SensorId"]), SensorName = Utils.FixDbNull<string>(r["SensorName"]),
                ScanTargetName = Utils.FixDbNull<string>(r["ScanTargetName"]), ProtocolName = Utils.FixDbNull<string>(r["ProtocolName"]),
                Port = Utils.FixDbNull<int?>(r["Port"]), LastScan = Utils.FixDbNull<DateTime?>(r["LastScan"]),
            };
        }
    }
}
