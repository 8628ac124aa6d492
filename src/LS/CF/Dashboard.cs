// The report dashboard configuration (configuration/Reports/Default.aspx): the report pages (tsysPages), the reports
// placed on each by priority (tsysHomepage) and the advanced report settings of TsysConfig; the page's posts go to
// Dashboardactions.aspx.
using System.Data;

namespace LS.CF
{
    public static class Dashboard
    {
        public static void Load(ref DataTable advancedsettings, ref DataTable pages, ref DataTable reportpages)
        {
            advancedsettings = DB.ExecuteDataset("SELECT AlertReportRefresh, Reportrefresh, assetdashboard, AutoAdjustColor FROM TsysConfig WHERE Config = 'LSW'");
            pages = DB.ExecuteDataset("SELECT PageID, Pagename, image FROM tsysPages ORDER BY PageID");
            reportpages = DB.ExecuteDataset("SELECT tsysHomepage.HomepageID, tsysHomepage.PageID, tsysHomepage.Priority, tsysHomepage.Sortorder, tsysHomepage.Showcolor, " +
                                            "tsysreports.Reporttitle FROM tsysHomepage JOIN tsysreports ON tsysreports.Reportquery = tsysHomepage.HomepageQuery");
        }
    }
}
