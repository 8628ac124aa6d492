// The scanning exclusion posts of the scanning methods page's actions (ScanningServerActions.aspx?action=acteditexclusion,
// delExclude), writing the tables the scanning service reads. The add dialog's ExclusionType: 1 Windows computer
// (excludewindows, into TsysDonotscan), 2 workgroup or domain (domainName, tsysDomainExclude), 3 asset types (excludedTypes
// ",id,id", tsysAssetTypeExclude), 4 IP address or range (IpAddress, tsysIPExclude), 5 Windows event (Sourcename, EventID,
// tsysEventIgnore: all servers); for the servers checked (server<name>). AssetExclusionReason: 0 none, -1 other (comment
// required), else a tblAssetExclusionReason row. changeExclusionServers (&type=&target=) sets the servers an exclusion holds for
// (server<name>) with each one's reason and comment (AssetExclusionReason<name>, comment<name>).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace LS.CF
{
    public static class ScanningExclusionActions
    {
        // table|column|the tsysupdate column the service reloads that table's cache at
        private static readonly Dictionary<string, string> Tables = new Dictionary<string, string>
        {
            ["1"] = "TsysDonotscan|AssetName|DoNotScans", ["6"] = "TsysDonotscan|AssetName|DoNotScans", ["2"] = "tsysDomainExclude|DomainName|DomainExcludes",
            ["3"] = "tsysAssetTypeExclude|AssetType|TsysAssetTypeExclude", ["4"] = "tsysIPExclude|IPAddress|IPExcludes",
        };

        private static void Stamp(string column) => DB.ExecuteNonQuery("UPDATE tsysupdate SET " + column + " = GETDATE()");

        public static string Add(HttpRequest request)
        {
            var form = request.Form;
            string type = form["ExclusionType"] ?? "";
            int.TryParse(form["AssetExclusionReason"], out int reason);
            string comment = (form["comment"] ?? "").Trim();
            if (type == "5")
            {
                string source = (form["Sourcename"] ?? "").Trim();
                if (source.Length == 0 || !int.TryParse(form["EventID"], out int code)) return "Enter an event source and a numeric event ID.";
                DB.ExecuteNonQuery("INSERT INTO tsysEventIgnore (SourceName, EventCode) VALUES (@source, @code)", DB.NewDBParameter("@source", source), DB.NewDBParameter("@code", code));
                Stamp("EventIgnore");
                return null;
            }
            if (!Tables.ContainsKey(type) || type == "6") return "This exclusion type can't be added here.";
            if (reason == -1 && comment.Length == 0) return "Enter a comment for the exclusion reason Other.";
            var servers = DB.ExecuteDataset("SELECT ServerName FROM tsysASServers ORDER BY ServerName").Rows.Cast<DataRow>().Select(r => r["ServerName"].ToString())
                .Where(s => form["server" + s] == "on" || form["isGlobal"] == "true" || form["isGlobal"] == "on").ToList();
            if (servers.Count == 0) return "Select at least one scanning server.";

            List<object> targets;
            switch (type)
            {
                case "1": targets = One((form["excludewindows"] ?? "").Trim()); break;
                case "2": targets = One((form["domainName"] ?? "").Trim()); break;
                case "3": targets = (form["excludedTypes"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(t => int.TryParse(t, out int i) ? (object)i : null).ToList(); break;
                default:
                    string ip = (form["IpAddress"] ?? "").Trim();
                    string[] ends = ip.Split('-');
                    string error = ends.Length > 2 ? "Enter an IP address or a range from-until." : ScanningServerActions.CheckRange(ends[0].Trim(), ends[ends.Length - 1].Trim());
                    if (ip.Length > 0 && error != null) return error;
                    targets = One(ends.Length == 2 ? ends[0].Trim() + "-" + ends[1].Trim() : ip);
                    break;
            }
            if (targets.Count == 0 || targets.Any(t => t == null)) return type == "3" ? "Select at least one asset type." : "Enter what to exclude.";
            string[] table = Tables[type].Split('|');
            foreach (object target in targets)
                foreach (string server in servers)
                {
                    var key = new[] { DB.NewDBParameter("@server", server), DB.NewDBParameter("@target", target) };
                    if (DB.ExecuteScalar("SELECT COUNT(*) FROM " + table[0] + " WHERE ServerName = @server AND " + table[1] + " = @target", key) is object n && Convert.ToInt32(n) > 0)
                        return target + " is already excluded on " + server + ".";
                }
            foreach (object target in targets)
                foreach (string server in servers)
                    DB.ExecuteNonQuery("INSERT INTO " + table[0] + " (ServerName, " + table[1] + ", AssetExclusionReasonId, Comment) VALUES (@server, @target, @reason, @comment)",
                        DB.NewDBParameter("@server", server), DB.NewDBParameter("@target", target), DB.NewDBParameter("@reason", reason > 0 ? (object)reason : DBNull.Value),
                        DB.NewDBParameter("@comment", comment));
            Stamp(table[2]);
            return null;
        }

        /// <summary>Deletes the exclusion of target= (type= as the list's row type) on this server, or on all with excludeOption=all.</summary>
        public static string Delete(HttpRequest request, string server)
        {
            if (!Tables.TryGetValue(request["type"] ?? "", out string spec)) return "This exclusion can't be deleted here.";
            string[] table = spec.Split('|');
            object target = request["target"] ?? "";
            if (request["type"] == "3")
                target = DB.ExecuteScalar("SELECT AssetType FROM tsysAssetTypes WHERE AssetTypename = @name", DB.NewDBParameter("@name", target)) ?? -1;
            bool all = request["excludeOption"] == "all" || Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysASServers")) == 1;
            int rows = DB.ExecuteNonQuery("DELETE FROM " + table[0] + " WHERE " + table[1] + " = @target" + (all ? "" : " AND ServerName = @server"),
                DB.NewDBParameter("@target", target), DB.NewDBParameter("@server", server));
            if (rows == 0) return "The scanning exclusion was not found.";
            Stamp(table[2]);
            return null;
        }

        public static string ChangeServers(HttpRequest request)
        {
            if (!Tables.TryGetValue(request["type"] ?? "", out string spec)) return "This exclusion can't be changed here.";
            string[] table = spec.Split('|');
            object target = request["target"] ?? "";
            if (request["type"] == "3")
                target = DB.ExecuteScalar("SELECT AssetType FROM tsysAssetTypes WHERE AssetTypename = @name", DB.NewDBParameter("@name", target)) ?? -1;
            var form = request.Form;
            var servers = DB.ExecuteDataset("SELECT ServerName FROM tsysASServers ORDER BY ServerName").Rows.Cast<DataRow>().Select(r => r["ServerName"].ToString())
                .Where(s => form["server" + s] == "on").ToList();
            if (servers.Count == 0) return "Select at least one scanning server.";
            foreach (string server in servers)
                if (form["AssetExclusionReason" + server] == "-1" && string.IsNullOrWhiteSpace(form["comment" + server]))
                    return "Enter a comment for the exclusion reason Other on " + server + ".";
            DB.ExecuteNonQuery("DELETE FROM " + table[0] + " WHERE " + table[1] + " = @target", DB.NewDBParameter("@target", target));
            foreach (string server in servers)
            {
                int.TryParse(form["AssetExclusionReason" + server], out int reason);
                DB.ExecuteNonQuery("INSERT INTO " + table[0] + " (ServerName, " + table[1] + ", AssetExclusionReasonId, Comment) VALUES (@server, @target, @reason, @comment)",
                    DB.NewDBParameter("@server", server), DB.NewDBParameter("@target", target), DB.NewDBParameter("@reason", reason > 0 ? (object)reason : DBNull.Value),
                    DB.NewDBParameter("@comment", (form["comment" + server] ?? "").Trim()));
            }
            Stamp(table[2]);
            return null;
        }

        private static List<object> One(string value) => value.Length == 0 ? new List<object>() : new List<object> { value };
    }
}
