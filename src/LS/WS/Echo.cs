// The agents (LsAgent) list of Assets/Echo/Assets.aspx: all agents (tblEchoAssets) with their group and asset, filtered by the
// list's filter row (s2 state, s3.. the text columns in the order the list shows them), sorted by its column (sort, asc/desc)
// and paged (page, top rows a page).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.Models.LsAgent;

namespace LS.WS
{
    public static class Echo
    {
        public static LsAgentAssetList GetAllAssets(out string errorMessage)
        {
            errorMessage = null;
            var request = HttpContext.Current.Request;
            var withVersion = Miletra.FeatureToggles.FeatureTogglesProvider.IsLsAgentGroupUpdateEnabled;
            // the list's columns from 3 on, as it shows them (the agent version only with group update on)
            var columns = new List<string> { "COALESCE(a.AssetName, e.ComputerUnique, '')", "g.Name", "a.LastLsAgent" };
            if (withVersion) columns.Add("e.Version");
            columns.AddRange(new[] { "a.Domain", "a.Username", "a.IPAddress", "a.OScode", "a.SP", "a.Description" });
            var list = new LsAgentAssetList
            {
                Sort = int.TryParse(request["sort"], out var sort) && sort >= 2 && sort < columns.Count + 3 ? sort : 3,
                Order = string.Equals(request["order"], "desc", StringComparison.OrdinalIgnoreCase) ? "desc" : "asc",
                Page = int.TryParse(request["page"], out var page) && page > 0 ? page : 1,
            };
            var top = int.TryParse(request["top"], out var t) && t > 0 ? Math.Min(t, 1000) : 100;
            var where = new List<string>();
            var parameters = new List<IDbDataParameter>();
            if (int.TryParse(request["s2"], out var state) && state >= 0) { where.Add("e.Status = @state"); parameters.Add(DB.NewDBParameter("@state", state)); }
            for (var i = 0; i < columns.Count; i++)
            {
                var value = request["s" + (i + 3)];
                if (string.IsNullOrEmpty(value)) continue;
                where.Add("CAST(" + columns[i] + " AS CHAR) LIKE @s" + i);
                parameters.Add(DB.NewDBParameter("@s" + i, "%" + value + "%"));
            }
            var from = " FROM tblEchoAssets e LEFT JOIN tblEchoGroups g ON g.LsAgentGroupID = e.LsAgentGroupID LEFT JOIN tblAssets a ON a.AssetID = e.AssetID" +
                       (where.Count > 0 ? " WHERE " + string.Join(" AND ", where) : "");
            list.Total = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*)" + from, parameters.ToArray()));
            var orderBy = list.Sort == 2 ? "e.Status" : columns[list.Sort - 3];
            var rows = DB.ExecuteDataset("SELECT e.LsAgentAssetID, e.Status, e.AssetID, COALESCE(a.AssetName, e.ComputerUnique, '') AS Computer, g.Name AS GroupName, a.LastLsAgent, " +
                "e.Version, a.Domain, a.Username, a.IPAddress, a.OScode, a.SP, a.Description" + from + " ORDER BY " + orderBy + " " + list.Order.ToUpperInvariant() +
                ", e.LsAgentAssetID LIMIT " + (list.Page - 1) * top + ", " + top, parameters.ToArray());
            list.Assets = rows.Rows.Cast<DataRow>().Select(r => new LsAgentAsset
            {
                LsAgentAssetID = Guid.Parse(r["LsAgentAssetID"].ToString()), Status = (LsAgentAssetState)Convert.ToInt32(r["Status"]),
                AssetID = r["AssetID"] is DBNull ? 0 : Convert.ToInt32(r["AssetID"]), Computer = r["Computer"].ToString(), LsAgentGroupName = r["GroupName"] as string,
                LastLsAgent = r["LastLsAgent"] is DBNull ? (DateTime?)null : Convert.ToDateTime(r["LastLsAgent"]), Version = r["Version"] as string,
                Domain = r["Domain"] as string, Username = r["Username"] as string, LastknownIP = r["IPAddress"] as string, OScode = r["OScode"] as string,
                SP = Convert.ToString(r["SP"]), Description = r["Description"] as string,
            }).ToList();
            if (list.Assets.Count == 0) list.Assets.Add(new LsAgentAsset());
            return list;
        }
    }
}
