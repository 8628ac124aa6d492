// The scanning servers (tsysASServers) as the cloud link pages list them: by name, a page at a time, the server that syncs
// with the cloud site (tsysCloudConfiguration.ScanningServerName) apart.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models;

namespace LS.DAL
{
    public class ScanServerRepository
    {
        private const string Columns = "SELECT ServerName, Version, ServiceLastPolled FROM tsysASServers";
        private const string SyncingServer = "(SELECT ScanningServerName FROM tsysCloudConfiguration WHERE ScanningServerName IS NOT NULL)";

        /// <summary>Servers by name from row <paramref name="skip"/>, at most <paramref name="take"/>; without the syncing server when asked.</summary>
        public List<ScanServer> GetScanServers(int skip, int take, bool withoutSyncingServer) =>
            Read(Columns + (withoutSyncingServer ? " WHERE ServerName NOT IN " + SyncingServer : "") + " ORDER BY ServerName LIMIT @take OFFSET @skip",
                DB.NewDBParameter("@take", take), DB.NewDBParameter("@skip", skip));

        public ScanServer GetCloudSyncingScanServer() => Read(Columns + " WHERE ServerName IN " + SyncingServer).FirstOrDefault();

        public int GetScanServerCount() => Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysASServers"));

        private static List<ScanServer> Read(string sql, params IDbDataParameter[] parameters) =>
            DB.ExecuteDataset(sql, parameters).Rows.Cast<DataRow>().Select(r => new ScanServer
            {
                ServerName = r["ServerName"].ToString(),
                Version = r["Version"] as string ?? "",
                ServiceLastPolled = r["ServiceLastPolled"] as DateTime? ?? DateTime.MinValue,
            }).ToList();
    }
}
