// Helpdesk reports (htblreports): report id → report.
using System;
using System.Collections.Generic;
using System.Data;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class HDReportController
    {
        public static Dictionary<int, HDReport> GetClonedCachedReports()
        {
            var reports = new Dictionary<int, HDReport>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT reportid, name FROM htblreports ORDER BY reportid").Rows)
                reports[Convert.ToInt32(r["reportid"])] = new HDReport { ReportID = Convert.ToInt32(r["reportid"]), Name = r["name"].ToString() };
            return reports;
        }
    }
}
