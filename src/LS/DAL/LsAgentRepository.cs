// The agent (LsAgent) groups, agents and relay the scanning service keeps (tblEchoGroups, tblEchoAssets, tblEchoRelayConfig in
// db/schema/30-service.sql) and the extra scanning servers a group's agents send to (tblEchoGroupUrls, 20-web.sql).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Enums;
using LS.Models.LsAgent;

namespace LS.DAL
{
    /// <summary>Data access of one asset source, handed to AssetController (the user page's General tab builds it); WR-13: the
    /// agent pages' groups, agents and relay.</summary>
    public class LsAgentRepository
    {
        private const string GroupColumns = "SELECT g.LsAgentGroupID, g.Name, g.IsDefault, g.Status, g.AutoUpdate, g.AllowPerformanceScanning, g.IsExclusive, " +
            "g.ScanserverUpdate, g.ScheduleID, g.ServerName, (SELECT COUNT(*) FROM tblEchoAssets e WHERE e.LsAgentGroupID = g.LsAgentGroupID) AS NumberOfAssets FROM tblEchoGroups g ";

        public List<LsAgentGroup> GetGroups() =>
            DB.ExecuteDataset(GroupColumns + "ORDER BY g.IsDefault DESC, g.Name").Rows.Cast<DataRow>().Select(ReadGroup).ToList();

        public LsAgentGroup GetGroup(Guid groupId)
        {
            var row = DB.ExecuteDataset(GroupColumns + "WHERE g.LsAgentGroupID = @id", DB.NewDBParameter("@id", groupId.ToString())).Rows.Cast<DataRow>().FirstOrDefault();
            if (row == null) return null;
            var group = ReadGroup(row);
            if (!string.IsNullOrEmpty(group.ServerName)) group.Urls.Add(new LsAgentGroupUrl { ServerName = group.ServerName });
            group.Urls.AddRange(DB.ExecuteDataset("SELECT ServerName, SortOrder FROM tblEchoGroupUrls WHERE LsAgentGroupID = @id AND ServerName <> @own ORDER BY SortOrder, ServerName",
                    DB.NewDBParameter("@id", groupId.ToString()), DB.NewDBParameter("@own", group.ServerName ?? "")).Rows.Cast<DataRow>()
                .Select(r => new LsAgentGroupUrl { ServerName = r["ServerName"].ToString(), SortOrder = Convert.ToInt32(r["SortOrder"]) }));
            return group;
        }

        public void AddGroup(Guid groupId, string name, string serverName) =>
            DB.ExecuteNonQuery("INSERT INTO tblEchoGroups (LsAgentGroupID, Name, IsDefault, Status, ServerName) VALUES (@id, @name, 0, @status, @server)",
                DB.NewDBParameter("@id", groupId.ToString()), DB.NewDBParameter("@name", name), DB.NewDBParameter("@status", (int)LsAgentGroupState.Enabled),
                DB.NewDBParameter("@server", serverName));

        public bool GroupNameExists(string name) =>
            Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblEchoGroups WHERE Name = @name", DB.NewDBParameter("@name", name))) > 0;

        public void DeleteGroup(Guid groupId)
        {
            DB.ExecuteNonQuery("DELETE FROM tblEchoGroupUrls WHERE LsAgentGroupID = @id", DB.NewDBParameter("@id", groupId.ToString()));
            DB.ExecuteNonQuery("DELETE FROM tblEchoGroups WHERE LsAgentGroupID = @id", DB.NewDBParameter("@id", groupId.ToString()));
        }

        /// <summary>Sets one of the group's switches or its schedule (column is one of the names the callers pass, no input); all groups when groupId is null.</summary>
        public void SetGroupValue(Guid? groupId, string column, object value) =>
            DB.ExecuteNonQuery("UPDATE tblEchoGroups SET " + column + " = @value" + (groupId == null ? "" : " WHERE LsAgentGroupID = @id"),
                DB.NewDBParameter("@value", value ?? DBNull.Value), DB.NewDBParameter("@id", groupId?.ToString()));

        public List<string> GetGroupAgentIds(Guid groupId) =>
            DB.ExecuteDataset("SELECT LsAgentAssetID FROM tblEchoAssets WHERE LsAgentGroupID = @id", DB.NewDBParameter("@id", groupId.ToString()))
                .Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();

        public void MoveAgents(IEnumerable<string> agentIds, Guid groupId)
        {
            foreach (var id in agentIds)
                DB.ExecuteNonQuery("UPDATE tblEchoAssets SET LsAgentGroupID = @group, LastChanged = NOW() WHERE LsAgentAssetID = @id",
                    DB.NewDBParameter("@group", groupId.ToString()), DB.NewDBParameter("@id", id));
        }

        public void SetAgentStatus(IEnumerable<string> agentIds, LsAgentAssetState state)
        {
            foreach (var id in agentIds)
                DB.ExecuteNonQuery("UPDATE tblEchoAssets SET Status = @status, LastChanged = NOW() WHERE LsAgentAssetID = @id",
                    DB.NewDBParameter("@status", (int)state), DB.NewDBParameter("@id", id));
        }

        public void DeleteAgents(IEnumerable<string> agentIds)
        {
            foreach (var id in agentIds) DB.ExecuteNonQuery("DELETE FROM tblEchoAssets WHERE LsAgentAssetID = @id", DB.NewDBParameter("@id", id));
        }

        /// <summary>The agents of the list that exist (unknown IDs left out).</summary>
        public List<string> ExistingAgents(IEnumerable<string> agentIds) =>
            agentIds.Where(id => Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblEchoAssets WHERE LsAgentAssetID = @id", DB.NewDBParameter("@id", id))) > 0).ToList();

        /// <summary>A page (100 a page, from 1) of the group's agents with their assets, sorted by the column asked (1 state, 2 name,
        /// 3 IP address, 4 last agent scan, 5 version, 6 type); AssetType as the asset type number (the service stores the agent's
        /// machine kind: a number, or Nix/Linux/Osx/Mac in its name).</summary>
        public DataTable GetAgents(Guid groupId, int sort, string order, int page, out int total)
        {
            var id = DB.NewDBParameter("@id", groupId.ToString());
            total = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblEchoAssets WHERE LsAgentGroupID = @id", id));
            var column = new[] { "e.Status", "e.Status", "AssetName", "IPAddress", "LastLsAgent", "e.Version", "AssetType" }[sort < 1 || sort > 6 ? 2 : sort];
            return DB.ExecuteDataset("SELECT e.LsAgentAssetID, e.Status, e.AssetID, COALESCE(a.AssetName, e.ComputerUnique, '') AS AssetName, a.IPAddress, a.LastLsAgent, " +
                "e.Version, a.LsAgentVersion, CAST(CASE WHEN e.AssetType IS NULL THEN NULL WHEN e.AssetType REGEXP '^-?[0-9]+$' THEN e.AssetType " +
                "WHEN e.AssetType LIKE '%nix%' OR e.AssetType LIKE '%linux%' THEN 11 WHEN e.AssetType LIKE '%osx%' OR e.AssetType LIKE '%mac%' THEN 13 ELSE -1 END AS SIGNED) AS AssetType " +
                "FROM tblEchoAssets e LEFT JOIN tblAssets a ON a.AssetID = e.AssetID WHERE e.LsAgentGroupID = @id ORDER BY " + column + (order == "DESC" ? " DESC" : " ASC") +
                ", e.LsAgentAssetID LIMIT " + (Math.Max(1, page) - 1) * 100 + ", 100", DB.NewDBParameter("@id", groupId.ToString()));
        }

        /// <summary>The oldest agent version of the group; null when it has none.</summary>
        public string GetMinVersion(Guid groupId) =>
            DB.ExecuteDataset("SELECT Version FROM tblEchoAssets WHERE LsAgentGroupID = @id AND Version IS NOT NULL AND Version <> ''", DB.NewDBParameter("@id", groupId.ToString()))
                .Rows.Cast<DataRow>().Select(r => r[0].ToString()).OrderBy(v => Version.TryParse(v, out var parsed) ? parsed : new Version(0, 0)).FirstOrDefault();

        public void AddGroupUrl(Guid groupId, string serverName) =>
            DB.ExecuteNonQuery("INSERT INTO tblEchoGroupUrls (LsAgentGroupID, ServerName, SortOrder) SELECT @id, @server, " +
                "(SELECT COALESCE(MAX(SortOrder), 1) + 1 FROM tblEchoGroupUrls WHERE LsAgentGroupID = @id) FROM DUAL " +
                "WHERE NOT EXISTS (SELECT 1 FROM tblEchoGroupUrls WHERE LsAgentGroupID = @id AND ServerName = @server)",
                DB.NewDBParameter("@id", groupId.ToString()), DB.NewDBParameter("@server", serverName));

        public void DeleteGroupUrl(Guid groupId, string serverName) =>
            DB.ExecuteNonQuery("DELETE FROM tblEchoGroupUrls WHERE LsAgentGroupID = @id AND ServerName = @server",
                DB.NewDBParameter("@id", groupId.ToString()), DB.NewDBParameter("@server", serverName));

        public void SetGroupUrlOrder(Guid groupId, string serverName, int sortOrder) =>
            DB.ExecuteNonQuery("UPDATE tblEchoGroupUrls SET SortOrder = @order WHERE LsAgentGroupID = @id AND ServerName = @server",
                DB.NewDBParameter("@order", sortOrder), DB.NewDBParameter("@id", groupId.ToString()), DB.NewDBParameter("@server", serverName));

        public LsAgentRelayConfig GetRelayConfig()
        {
            var row = DB.ExecuteDataset("SELECT ServerName, Enabled, RequestValidation, RequestOverride, OverrideAvailable, AgentKey FROM tblEchoRelayConfig").Rows.Cast<DataRow>().FirstOrDefault();
            if (row == null) return null;
            return new LsAgentRelayConfig
            {
                ServerName = row["ServerName"].ToString(), Enabled = Convert.ToBoolean(row["Enabled"]), RequestValidation = Convert.ToBoolean(row["RequestValidation"]),
                RequestOverride = Convert.ToBoolean(row["RequestOverride"]), OverrideAvailable = Convert.ToBoolean(row["OverrideAvailable"]),
                AgentKey = Guid.TryParse(Convert.ToString(row["AgentKey"]), out var key) ? key : (Guid?)null,
            };
        }

        private static LsAgentGroup ReadGroup(DataRow r) => new LsAgentGroup
        {
            LsAgentGroupID = Guid.Parse(r["LsAgentGroupID"].ToString()), Name = r["Name"].ToString(), Default = Convert.ToBoolean(r["IsDefault"]),
            Status = (LsAgentGroupState)Convert.ToInt32(r["Status"]), AutoUpdate = Convert.ToBoolean(r["AutoUpdate"]),
            AllowPerformanceScanning = Convert.ToBoolean(r["AllowPerformanceScanning"]), IsExclusive = Convert.ToBoolean(r["IsExclusive"]),
            ScanserverUpdate = Convert.ToBoolean(r["ScanserverUpdate"]), ScheduleID = r["ScheduleID"] is DBNull ? (int?)null : Convert.ToInt32(r["ScheduleID"]),
            ServerName = r["ServerName"] as string, NumberOfAssets = Convert.ToInt32(r["NumberOfAssets"]),
        };
    }
}
