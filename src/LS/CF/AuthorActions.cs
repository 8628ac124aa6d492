using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>The software authorization list's actions (Software/Authorization/AuthorActions.aspx): action=getsoftware answers the
    /// list's server-side paging (software of tblSoftwareUni with the number of assets it is on, filtered and sorted; "save" sets the
    /// rating of every filtered item first), action=setapproved rates one item (rowid = SoftID, val = rating) and answers its rating links.
    /// Ratings in tblSoftwareUni.Approved: 0 neutral, 1 approved, 2 denied, 3 unwanted.</summary>
    public static class AuthorActions
    {
        private static readonly (int Value, string Name, string Image)[] Ratings =
            { (1, "approved", "ok.png"), (3, "unwanted", "orange.png"), (2, "denied", "nok.png"), (0, "neutral", "neutral.png") };
        private static readonly Dictionary<string, int> SaveActions = new Dictionary<string, int> { ["approve"] = 1, ["deny"] = 2, ["unwanted"] = 3, ["unrate"] = 0 };
        private static readonly string[] SortColumns = { "u.softwareName", "u.softwareName", "u.SoftwarePublisher", "total", "u.Approved" };

        public static void Load(object sender, EventArgs e)
        {
            var request = HttpContext.Current.Request;
            string answer;
            if (request["action"] == "getsoftware") answer = GetSoftware(request);
            else if (request["action"] == "setapproved")
            {
                int rating = int.Parse(request.Form["val"]), softId = int.Parse(request.Form["rowid"]);
                if (!Ratings.Any(r => r.Value == rating)) throw new ArgumentOutOfRangeException("val");
                DB.ExecuteNonQuery("UPDATE tblSoftwareUni SET Approved = @approved WHERE SoftID = @softId", DB.NewDBParameter("@approved", rating), DB.NewDBParameter("@softId", softId));
                answer = JsonConvert.SerializeObject(RatingLinks(rating));
            }
            else return;
            var response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "application/json";
            response.Write(answer);
            response.End();
        }

        private static string GetSoftware(HttpRequest request)
        {
            var ratingFilter = Ratings.Where(r => r.Name == (request["sSearch_4"] ?? "")).Select(r => (int?)r.Value).FirstOrDefault();
            const string where = " WHERE (u.softwareName LIKE @all OR IFNULL(u.SoftwarePublisher, '') LIKE @all) AND u.softwareName LIKE @name" +
                                 " AND IFNULL(u.SoftwarePublisher, '') LIKE @publisher AND (@rating IS NULL OR u.Approved = @rating)";
            System.Data.IDbDataParameter[] Filter() => new[]
            {
                DB.NewDBParameter("@all", "%" + request["sSearch"] + "%"), DB.NewDBParameter("@name", "%" + request["sSearch_1"] + "%"),
                DB.NewDBParameter("@publisher", "%" + request["sSearch_2"] + "%"), DB.NewDBParameter("@rating", ratingFilter)
            };
            if (request["save"] != null && SaveActions.TryGetValue(request["save"], out var save))
                DB.ExecuteNonQuery("UPDATE tblSoftwareUni u SET u.Approved = @approved" + where, Filter().Append(DB.NewDBParameter("@approved", save)).ToArray());

            int.TryParse(request["iSortCol_0"], out var sortColumn);
            var sort = SortColumns[sortColumn >= 0 && sortColumn < SortColumns.Length ? sortColumn : 3] + (request["sSortDir_0"] == "asc" ? " ASC" : " DESC");
            int.TryParse(request["iDisplayStart"], out var start);
            if (!int.TryParse(request["iDisplayLength"], out var length) || length < 0) length = int.MaxValue;
            var rows = DB.ExecuteDataset("SELECT u.SoftID, u.softwareName, u.SoftwarePublisher, u.Approved, COUNT(DISTINCT s.AssetID) AS total FROM tblSoftwareUni u" +
                                         " LEFT JOIN tblSoftware s ON s.softID = u.SoftID" + where +
                                         " GROUP BY u.SoftID, u.softwareName, u.SoftwarePublisher, u.Approved ORDER BY " + sort + ", u.softwareName LIMIT @start, @length",
                Filter().Concat(new[] { DB.NewDBParameter("@start", start), DB.NewDBParameter("@length", length) }).ToArray());
            var image = General.PathPrefix() + "images/";
            return JsonConvert.SerializeObject(new
            {
                sEcho = int.TryParse(request["sEcho"], out var echo) ? echo : 0,
                iTotalRecords = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblSoftwareUni")),
                iTotalDisplayRecords = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblSoftwareUni u" + where, Filter())),
                aaData = rows.Rows.Cast<System.Data.DataRow>().Select(r => new Dictionary<string, object>
                {
                    ["DT_RowId"] = r["SoftID"], ["0"] = "<img src=\"" + image + "windows.png\" width=\"16\" height=\"16\" />",
                    ["1"] = HttpUtility.HtmlEncode(r["softwareName"]), ["2"] = HttpUtility.HtmlEncode(r["SoftwarePublisher"] as string ?? ""),
                    ["3"] = r["total"], ["4"] = RatingLinks(Convert.ToInt32(r["Approved"]))
                })
            });
        }

        /// <summary>One link per rating, the item's own shown in full, the others faded.</summary>
        private static string RatingLinks(int rating) => string.Concat(Ratings.Select(r =>
            "<a href=\"AuthorActions.aspx?action=setapproved\" class=\"approvedaction\" rel=\"" + r.Value + "\" title=\"" + r.Name + "\"><img src=\"" +
            General.PathPrefix() + "images/" + r.Image + "\" width=\"12\" height=\"12\"" + (r.Value == rating ? " class=\"selected\"" : " style=\"opacity: 0.25\"") + " /></a>"));
    }
}
