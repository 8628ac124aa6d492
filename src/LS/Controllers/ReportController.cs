using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LS.Controllers
{
    /// <summary>The reports (tsysreports) a scanning target can take its assets from.</summary>
    public class ReportController
    {
        public List<Report> GetReportsWithAssets() =>
            DB.ExecuteDataset("SELECT Reportquery, Reporttitle FROM tsysreports ORDER BY Reporttitle").Rows.Cast<DataRow>().Select(Read).ToList();

        /// <summary>The report of query <paramref name="reportQuery"/>; null when there is none.</summary>
        public Report GetReport(string reportQuery) =>
            DB.ExecuteDataset("SELECT Reportquery, Reporttitle FROM tsysreports WHERE Reportquery = @q", DB.NewDBParameter("@q", reportQuery ?? "")).Rows.Cast<DataRow>().Select(Read).FirstOrDefault();

        private static Report Read(DataRow r) => new Report { Reportquery = r["Reportquery"] as string, ReportTitle = r["Reporttitle"] as string ?? "" };
    }
}
