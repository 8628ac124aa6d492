// The scanned Exchange servers (tblExchangeServer with the asset each runs on) for the Exchange overview widget.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.Exchange;

namespace LS.Controllers
{
    public static class ExchangeController
    {
        public static List<ExchangeServer> GetServers() =>
            DB.ExecuteDataset("SELECT s.AssetID, a.AssetName, a.Domain, s.ServerId, s.Edition, s.Version, s.ServerRole, s.GroupCount, s.UserCount, " +
                              "s.MailboxCount, s.DeviceCount, s.WhenCreatedUTC, s.WhenChangedUTC FROM tblExchangeServer s JOIN tblAssets a ON a.AssetID = s.AssetID ORDER BY a.AssetName")
                .Rows.Cast<DataRow>().Select(r => new ExchangeServer
                {
                    AssetId = Convert.ToInt32(r["AssetID"]), Name = r["AssetName"] as string, ServerId = Convert.ToInt32(r["ServerId"]),
                    Edition = r["Edition"] as string ?? "", Version = r["Version"] as string, ExchangeVersion = r["Version"] as string ?? "",
                    ServerRole = r["ServerRole"] as string, GroupCount = Convert.ToInt32(r["GroupCount"]), UserCount = Convert.ToInt32(r["UserCount"]),
                    MailboxCount = Convert.ToInt32(r["MailboxCount"]), DeviceCount = Convert.ToInt32(r["DeviceCount"]),
                    WhenCreatedUTC = r["WhenCreatedUTC"] is DateTime c ? c : DateTime.MinValue, WhenChangedUTC = r["WhenChangedUTC"] is DateTime m ? m : DateTime.MinValue,
                    Domain = r["Domain"] as string ?? "",
                }).ToList();

        /// <summary>Users of the servers per Exchange user licence (CAL) type, by name.</summary>
        public static Dictionary<string, int> GetUserLicenses(IEnumerable<int> serverAssetIds)
        {
            var ids = serverAssetIds.ToList();
            var licenses = new Dictionary<string, int>();
            if (ids.Count == 0) return licenses;
            foreach (DataRow r in DB.ExecuteDataset("SELECT l.LicenseName, COUNT(*) AS Users FROM tblExchangeUserLicense ul JOIN tblExchangeLicense l ON l.LicenseId = ul.LicenseId " +
                                                    "JOIN tblExchangeUser u ON u.UserId = ul.UserId JOIN tblExchangeServer s ON s.ServerId = u.ServerId WHERE s.AssetID IN (" +
                                                    string.Join(",", ids) + ") GROUP BY l.LicenseName ORDER BY l.LicenseName").Rows)
                licenses[r["LicenseName"].ToString()] = Convert.ToInt32(r["Users"]);
            return licenses;
        }
    }
}
