using System;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.Models;
using LS.WS;

namespace LS.Controllers
{
    public static class ScanningController
    {
        /// <summary>The scanning menu's reports (Scanning/report.aspx?det=&amp;title=&amp;@server=): run as the other reports are
        /// (a report of tsysreports, its rows from ReportJson.aspx); one that is no report answers 404.</summary>
        public class ScanningReportController
        {
            public const string AllScanservers = "All Scanservers";

            public ReportTestModel Index(HttpRequest request)
            {
                User.Current().CheckRoleRedirect(Permission.Reports);
                var det = request["det"] ?? ReportRunner.All;
                var servers = DB.ExecuteDataset("SELECT ServerName, EnableAssetRecognition FROM tsysASServers ORDER BY ServerName").Rows.Cast<DataRow>().ToList();
                var model = new ReportTestModel
                {
                    ReportName = det,
                    Title = string.IsNullOrEmpty(request["title"]) ? ReportRunner.Title(det) ?? det : request["title"],
                    DbParams = string.Concat(ReportRunner.Parameters(request).Select(p => "&" + HttpUtility.UrlEncode(p.Key) + "=" + HttpUtility.UrlEncode(p.Value))),
                    License = CacheController.GetFromCache(CacheItem.License) as License ?? License.Load(),
                    LicensedAssets = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets")),
                    IsAssetRadar = det.StartsWith("web50AssetRadarLog", StringComparison.OrdinalIgnoreCase),
                    IsCdrEnabled = servers.Any(r => !(r["EnableAssetRecognition"] is DBNull) && Convert.ToBoolean(r["EnableAssetRecognition"])),
                    Servername = string.IsNullOrEmpty(request.QueryString["@server"]) ? AllScanservers : request.QueryString["@server"],
                };
                if (servers.Count > 1) model.ScanServers.Add(new ScanServer { ServerName = AllScanservers });
                model.ScanServers.AddRange(servers.Select(r => new ScanServer { ServerName = (string)r["ServerName"] }));
                if (det != ReportRunner.All && ReportRunner.Title(det) == null)
                    model.ErrorResult = new ErrorResult { StatusCode = 404, Message = "There is no report " + det + "." };
                return model;
            }
        }
    }
}
