// The report page (Report/report.aspx) and the rows its script loads (ReportJson.aspx):
// {"Columns":[names],"AddedRows":[[values]...],"Total":n}, one page of rows.
using System;
using System.Data;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.Models.ViewModels;
using Newtonsoft.Json;

namespace LS.WS
{
    public static class Reportaspx
    {
        public static ReportLoadViewModel Report_Load(object sender, EventArgs e) => Fill(new ReportLoadViewModel(), HttpContext.Current.Request);

        /// <summary>The report page's data for the report <paramref name="request"/> names (det, title, @parameters).</summary>
        public static ReportLoadViewModel Fill(ReportLoadViewModel vm, HttpRequest request)
        {
            var det = request["det"] ?? ReportRunner.All;
            vm.ReportName = det;
            vm.Title = string.IsNullOrEmpty(request["title"]) ? ReportRunner.Title(det) ?? det : request["title"];
            vm.DbParams = string.Concat(ReportRunner.Parameters(request).Select(p => "&" + HttpUtility.UrlEncode(p.Key) + "=" + HttpUtility.UrlEncode(p.Value)));
            vm.License = CacheController.GetFromCache(CacheItem.License) as License ?? License.Load();
            vm.LicensedAssets = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets"));
            vm.ShowLifecycleDataInfoBlock = det.IndexOf("lifecycle", StringComparison.OrdinalIgnoreCase) >= 0;
            vm.ShowSoftwareNormalizationInfoBlock = det.IndexOf("normaliz", StringComparison.OrdinalIgnoreCase) >= 0;
            vm.Url = "det=" + HttpUtility.UrlEncode(det) + "&title=" + HttpUtility.UrlEncode(vm.Title) + vm.DbParams;
            vm.ShowExport = User.Current().IsInRole(Permission.Reports);
            return vm;
        }

        /// <summary>The report options of a master's left menu on a report page: the export of the report shown (det), titled as the page.</summary>
        public static string LeftMenuReportOptions(string url, bool isAssetRadar) =>
            new CustomControls.NavigationFrameControl
            {
                Text = "Report options",
                Links = new CustomControls.LsControl[]
                {
                    new CustomControls.NavigationLinkControl { ID = "exportcsv", CssClass = "exportlink", Image = "export.png", Text = "Export to CSV",
                        Link = General.PathPrefix() + "Export.aspx?det=" + HttpUtility.UrlEncode(HttpContext.Current.Request["det"] ?? "") + "&title=" + url },
                },
            }.ToString();

        public static void JSON_Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            context.Response.ContentType = "application/json";
            DataTable rows;
            try
            {
                rows = ReportRunner.Run(request["det"] ?? ReportRunner.All, ReportRunner.Parameters(request), ReportRunner.Filters(request), request["orderby"], request["order"] == "desc");
            }
            catch (Exception ex) when (ex is ArgumentException || ex is System.Data.Common.DbException)
            {
                context.Response.Write(JsonConvert.SerializeObject(new { Columns = new[] { "Error" }, AddedRows = new object[0], Total = 0, Error = true, Emsg = ex.Message }));
                return;
            }
            int.TryParse(request["top"], out var top);
            int.TryParse(request["page"], out var page);
            if (top <= 0) top = 100;
            if (page <= 0) page = 1;
            var pageRows = rows.Rows.Cast<DataRow>().Skip((page - 1) * top).Take(top).Select(r => r.ItemArray.Select(v => v is DBNull ? "" : v is DateTime d ? d.ToString(User.Current().DateTimeFormat) : v.ToString()).ToArray());
            context.Response.Write(JsonConvert.SerializeObject(new
            {
                Columns = rows.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray(),
                AddedRows = pageRows.ToArray(),
                Total = rows.Rows.Count,
            }));
        }
    }
}
