using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.WS.Exclude;

namespace LS
{
    /// <summary>The asset lists of the asset groups page (configuration/Assetgroups/AssetgroupsJson.aspx):
    /// action=getassetsingroup&amp;id= (the members of group id) and action=getassets&amp;to= (the assets not in group to), each a page
    /// (top, page) filtered by s0…s7 and sorted by orderby/dir, answered as {"Emsg": total, "AddedRows": [[AssetID, icon, name,
    /// domain, type, OU, IP, model, manufacturer, OS]]}; action=addassets posted (addingassets: asset ids) links assets to group to;
    /// action=deletefromgroup (id: "asset-group" pairs) unlinks them.</summary>
    public static class Assetgroupjson
    {
        // the list's columns, in the order of its header (filters s0…s7 and orderby 2…9 name them)
        private static readonly string[] Columns = { "a.AssetName", "a.Domain", "t.AssetTypename", "ad.OU", "a.IPAddress", "c.Model", "c.Manufacturer", "o.OSname" };

        /// <summary>The asset types of the add dialog's type filter.</summary>
        public static DataTable Addassets() => DB.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes ORDER BY AssetTypename");

        public static void Load()
        {
            var context = HttpContext.Current;
            var request = context.Request;
            var ret = new JsReturnObject();
            switch (request["action"])
            {
                case "getassetsingroup":
                    Page(request, ret, "EXISTS (SELECT 1 FROM tblAssetGroupLink l WHERE l.AssetID = a.AssetID AND l.AssetGroupID = @group)", int.Parse(request["id"]), true);
                    break;
                case "getassets":
                    Page(request, ret, "NOT EXISTS (SELECT 1 FROM tblAssetGroupLink l WHERE l.AssetID = a.AssetID AND l.AssetGroupID = @group)", int.Parse(request["to"]), false);
                    break;
                case "addassets" when request.HttpMethod == "POST":
                    var group = int.Parse(request["to"]);
                    if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssetGroups WHERE AssetGroupID = @group AND IFNULL(Dynamic, 0) = 0", DB.NewDBParameter("@group", group))) == 0)
                    {
                        ret.Error = true;
                        ret.Emsg = Tr.Do("Please add a group first");
                        break;
                    }
                    foreach (var id in Ids(request.Form["addingassets"]))
                        DB.ExecuteNonQuery("INSERT INTO tblAssetGroupLink (AssetID, AssetGroupID) SELECT AssetID, @group FROM tblAssets WHERE AssetID = @id " +
                                           "AND NOT EXISTS (SELECT 1 FROM tblAssetGroupLink WHERE AssetID = @id AND AssetGroupID = @group)",
                            DB.NewDBParameter("@group", group), DB.NewDBParameter("@id", id));
                    break;
                case "deletefromgroup" when request.HttpMethod == "POST":
                    foreach (var pair in (request.Form["id"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var parts = pair.Split('-');
                        if (parts.Length != 2 || parts[1] == "0") continue;   // the default group keeps every asset
                        DB.ExecuteNonQuery("DELETE FROM tblAssetGroupLink WHERE AssetID = @id AND AssetGroupID = @group",
                            DB.NewDBParameter("@id", int.Parse(parts[0])), DB.NewDBParameter("@group", int.Parse(parts[1])));
                    }
                    break;
                default:
                    return;
            }
            context.Response.Clear();
            context.Response.ContentType = "application/json";
            context.Response.Write(ret.GetJson());
            context.Response.End();
        }

        private static IEnumerable<int> Ids(string list) =>
            (list ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse);

        private static void Page(HttpRequest request, JsReturnObject ret, string membership, int group, bool pairIds)
        {
            var where = membership;
            for (var i = 0; i < Columns.Length; i++)
                if (!string.IsNullOrEmpty(request["s" + i])) where += i == 2 ? " AND t.AssetTypename = @s" + i : " AND " + Columns[i] + " LIKE @s" + i;
            // new parameters for each command (a parameter belongs to one command)
            System.Data.IDbDataParameter[] Parameters()
            {
                var list = new List<System.Data.IDbDataParameter> { DB.NewDBParameter("@group", group) };
                for (var i = 0; i < Columns.Length; i++)
                    if (!string.IsNullOrEmpty(request["s" + i])) list.Add(DB.NewDBParameter("@s" + i, i == 2 ? request["s" + i] : "%" + request["s" + i] + "%"));
                return list.ToArray();
            }
            const string from = " FROM tblAssets a LEFT JOIN tsysAssetTypes t ON t.AssetType = a.Assettype LEFT JOIN tblADComputers ad ON ad.AssetID = a.AssetID " +
                                "LEFT JOIN tblAssetCustom c ON c.AssetID = a.AssetID LEFT JOIN tsysOS o ON o.OScode = a.OScode WHERE ";
            ret.Emsg = Convert.ToString(DB.ExecuteScalar("SELECT COUNT(*)" + from + where, Parameters()));
            int.TryParse(request["orderby"], out var orderby);
            var order = orderby >= 2 && orderby - 2 < Columns.Length ? Columns[orderby - 2] : Columns[0];
            int top = int.TryParse(request["top"], out var t) && t > 0 ? t : 100, page = int.TryParse(request["page"], out var p) && p > 0 ? p : 1;
            var rows = DB.ExecuteDataset("SELECT a.AssetID, IFNULL(t.AssetTypeIcon10, '') AS icon, " + string.Join(", ", Columns) + from + where +
                                         " ORDER BY " + order + (request["dir"] == "desc" ? " DESC" : "") + " LIMIT " + top + " OFFSET " + (page - 1) * top, Parameters());
            foreach (DataRow row in rows.Rows)
            {
                var cells = row.ItemArray.Select(v => v is DBNull ? "" : Convert.ToString(v)).ToArray<object>();
                if (pairIds) cells[0] = cells[0] + "-" + group;
                ret.AddedRows.Add(cells);
            }
        }
    }
}
