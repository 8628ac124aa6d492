using System;
using System.Data;
using LS.DAL;
using LS.Models.Exchange;

namespace LS.Controllers.Exchange
{
    public class ExchangeServerController
    {
        private readonly ExchangeServerRepository _repository;

        public ExchangeServerController(ExchangeServerRepository repository) => _repository = repository;

        /// <summary>The Exchange server <paramref name="serverId"/>; null when there is none.</summary>
        public ExchangeServer GetServer(int serverId)
        {
            var rows = _repository.GetServer(serverId);
            if (rows.Rows.Count == 0) return null;
            var r = rows.Rows[0];
            return new ExchangeServer
            {
                ServerId = serverId, AssetId = Convert.ToInt32(r["AssetID"]), Name = r["AssetName"] as string, Edition = r["Edition"] as string,
                Version = r["Version"] as string, Site = r["Site"] as string, ServerRole = r["ServerRole"] as string,
                LastScanned = r["LastScanned"] as DateTime? ?? default, AdminDisplayVersion = r["AdminDisplayVersion"] as string,
                ExchangeVersion = r["ExchangeVersion"] as string, ProductId = r["ProductId"] as string, DataPath = r["DataPath"] as string,
                WhenCreatedUTC = r["WhenCreatedUTC"] as DateTime? ?? default,
            };
        }
    }
}
