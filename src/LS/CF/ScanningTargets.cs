using System;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.Models.ViewModels;

namespace LS.CF
{
    /// <summary>The scanning targets of one scanning server (?Server=), filtered by f1 (enabled -1/1/0), f2 (type, -1 all), f3 (target
    /// text), f4 (description text), sorted by column sort (1 enabled, 2 scan type, 3 target, 4 description, 5 last scan, 6 error) in
    /// order asc/desc, 100 rows a page (page, zero-based); sel names the filter box that keeps the focus.
    /// Targets held here: IP ranges (tsysIPScanRanges).</summary>
    public static class ScanningTargets
    {
        public const int PageSize = 100;

        public static ScanningTargetsViewModel Load()
        {
            var request = HttpContext.Current.Request;
            var model = new ScanningTargetsViewModel
            {
                Scanserver = request["Server"] ?? "",
                Enabled = ToInt(request["f1"], -1),
                Type = ToInt(request["f2"], -1),
                Target = request["f3"] ?? "",
                Description = request["f4"] ?? "",
                Selected = request["sel"] ?? "-1",
                Page = Math.Max(0, ToInt(request["page"], 0)),
                MigrateToNetworkDiscovery = !(DB.ExecuteScalar("SELECT MigrateToNetworkDiscovery FROM tsysconfig") is DBNull),
            };

            DataTable all = IpRanges(model.Scanserver);
            var rows = all.Rows.Cast<DataRow>().Where(r =>
                (model.Enabled == -1 || Convert.ToBoolean(r["Enabled"]) == (model.Enabled == 1)) &&
                (model.Type == -1 || (int)r["Targettype"] == model.Type) &&
                Contains(r["ScanTarget"], model.Target) && Contains(r["Description"], model.Description));

            Func<DataRow, object> key;
            switch (ToInt(request["sort"], 1))
            {
                case 1: key = r => Convert.ToBoolean(r["Enabled"]); break;
                case 2: key = r => r["stnm"].ToString(); break;
                case 4: key = r => r["Description"].ToString(); break;
                case 5: key = r => r["LastScanned"] is DateTime d ? d : DateTime.MinValue; break;
                case 6: key = r => r["ErrorText"].ToString(); break;
                default: key = r => r["ScanTarget"].ToString(); break;
            }
            var sorted = string.Equals(request["order"], "desc", StringComparison.OrdinalIgnoreCase)
                ? rows.OrderByDescending(key) : rows.OrderBy(key);
            var list = sorted.ToList();
            model.Amount = list.Count;
            model.Targets = all.Clone();
            foreach (var r in list.Skip(model.Page * PageSize).Take(PageSize)) model.Targets.ImportRow(r);
            return model;
        }

        private static DataTable IpRanges(string server)
        {
            DataTable t = DB.ExecuteDataset(
                "SELECT IprangeID, Ipstart, Ipend, Enabled, Description, LastIPScan AS LastScanned, ScanNow, ErrorText FROM tsysIPScanRanges WHERE Servername = @server",
                DB.NewDBParameter("@server", server));
            t.Columns.Add("Targettype", typeof(int));
            t.Columns.Add("stnm", typeof(string));
            t.Columns.Add("ScanTarget", typeof(string));
            t.Columns.Add("color", typeof(string));
            t.Columns.Add("scantime", typeof(string));
            foreach (DataRow r in t.Rows)
            {
                r["Targettype"] = (int)ScanningTargetType.IpRange;
                r["stnm"] = "IP Range";
                r["ScanTarget"] = r["Ipstart"] + " - " + r["Ipend"];
                r["color"] = "";
                r["scantime"] = "";
                if (r["Description"] == DBNull.Value) r["Description"] = "";
                if (r["ErrorText"] == DBNull.Value) r["ErrorText"] = "";
            }
            return t;
        }

        private static bool Contains(object value, string text) =>
            string.IsNullOrEmpty(text) || value.ToString().IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;

        private static int ToInt(string s, int fallback) => int.TryParse(s, out int i) ? i : fallback;
    }
}
