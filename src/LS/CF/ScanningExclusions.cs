// The scanning exclusions list of the scanning methods page (Scanning/ScanningMethods/ScanningExclusions.aspx), read from the
// tables the scanning service reads: computer names (TsysDonotscan; '*' makes a wildcard), domains (tsysDomainExclude), IP
// addresses and ranges (tsysIPExclude), asset types (tsysAssetTypeExclude). One row per excluded target with the servers it
// applies to; filters type= (-1 all), exclude=, reason=, comments= (contained text), sort= 1..4 and order=, 100 rows a page (page=).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;

namespace LS.CF
{
    public static class ScanningExclusions
    {
        public const int PageSize = 100;

        public static void Load(object sender, EventArgs e, ref string scanserver, ref DataTable exclusions, ref int type, ref string exclude, ref string comments,
            ref int page, ref int amount, ref string reason, ref int selected, ref bool anyUserMadeExclusionExists)
        {
            var request = HttpContext.Current.Request;
            scanserver = request["Server"] ?? "";
            type = int.TryParse(request["type"], out int t) ? t : -1;
            exclude = request["exclude"] ?? "";
            comments = request["comments"] ?? "";
            reason = request["reason"] ?? "";
            page = Math.Max(0, int.TryParse(request["page"], out int p) ? p : 0);
            selected = int.TryParse(request["sel"], out int s) ? s : 1;

            var rows = AllRows();
            anyUserMadeExclusionExists = rows.Count > 0;
            string ex = exclude, co = comments, re = reason;
            int ty = type;
            var shown = rows.Where(r => (ty == -1 || r.Type == ty) && Has(r.Exclude, ex) && Has(r.Comment, co) && Has(r.Reason, re));
            Func<Row, string> key;
            switch (request["sort"])
            {
                case "2": key = r => r.Exclude; break;
                case "3": key = r => r.Reason; break;
                case "4": key = r => r.Comment; break;
                default: key = r => EnumName(r.Type); break;
            }
            var sorted = (request["order"] == "desc" ? shown.OrderByDescending(key, StringComparer.OrdinalIgnoreCase) : shown.OrderBy(key, StringComparer.OrdinalIgnoreCase))
                .ThenBy(r => r.Exclude, StringComparer.OrdinalIgnoreCase).ToList();
            amount = sorted.Count;

            exclusions = new DataTable();
            foreach (string column in new[] { "IgnoreID", "Type", "Icon", "Exclude", "Reason", "Comment", "Scanservers" })
                exclusions.Columns.Add(column, column == "Type" ? typeof(int) : typeof(string));
            foreach (var r in sorted.Skip(page * PageSize).Take(PageSize))
                exclusions.Rows.Add("-1", r.Type, ScanningExclusionTypeMethods.GetIcon((ScanningExclusionType)r.Type), r.Exclude, r.Reason, r.Comment, string.Join(", ", r.Servers));
        }

        private class Row
        {
            public int Type; public string Exclude, Reason, Comment; public List<string> Servers = new List<string>();
        }

        private static List<Row> AllRows()
        {
            var reasons = DB.ExecuteDataset("SELECT AssetExclusionReasonId, AssetExclusionReasonText FROM tblAssetExclusionReason").Rows.Cast<DataRow>()
                .ToDictionary(r => Convert.ToInt32(r["AssetExclusionReasonId"]), r => r["AssetExclusionReasonText"].ToString());
            var found = new Dictionary<string, Row>(StringComparer.OrdinalIgnoreCase);
            void Add(DataTable table, Func<string, int> typeOf)
            {
                foreach (DataRow r in table.Rows)
                {
                    string target = r["Target"].ToString();
                    int rowType = typeOf(target);
                    if (!found.TryGetValue(rowType + "|" + target, out Row row))
                    {
                        object id = r["AssetExclusionReasonId"];
                        string comment = r["Comment"] as string ?? "";
                        row = found[rowType + "|" + target] = new Row
                        {
                            Type = rowType, Exclude = target, Comment = comment,
                            Reason = id is DBNull ? (comment.Length > 0 ? "Other" : "") : reasons.TryGetValue(Convert.ToInt32(id), out string text) ? text : "",
                        };
                    }
                    if (!(r["ServerName"] is DBNull)) row.Servers.Add(r["ServerName"].ToString());
                }
            }
            Add(DB.ExecuteDataset("SELECT AssetName AS Target, ServerName, AssetExclusionReasonId, Comment FROM TsysDonotscan ORDER BY ServerName"),
                n => (int)(n.Contains("*") ? ScanningExclusionType.Wildcard : ScanningExclusionType.WindowsComputer));
            Add(DB.ExecuteDataset("SELECT DomainName AS Target, ServerName, AssetExclusionReasonId, Comment FROM tsysDomainExclude ORDER BY ServerName"), n => (int)ScanningExclusionType.Domain);
            Add(DB.ExecuteDataset("SELECT IPAddress AS Target, ServerName, AssetExclusionReasonId, Comment FROM tsysIPExclude ORDER BY ServerName"), n => (int)ScanningExclusionType.IpAddress);
            Add(DB.ExecuteDataset("SELECT t.AssetTypename AS Target, e.ServerName, e.AssetExclusionReasonId, e.Comment FROM tsysAssetTypeExclude e " +
                                  "JOIN tsysAssetTypes t ON t.AssetType = e.AssetType ORDER BY e.ServerName"), n => (int)ScanningExclusionType.AssetType);
            return found.Values.ToList();
        }

        private static string EnumName(int type) => Extensions.EnumExtension.GetDescription((ScanningExclusionType)type);

        private static bool Has(string value, string filter) =>
            string.IsNullOrEmpty(filter) || (value ?? "").IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0;
    }
}
