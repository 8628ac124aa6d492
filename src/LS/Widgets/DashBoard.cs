// The report dashboard widget (Widgets/DashBoard.aspx): the reports of one report page (tsysPages) with their number
// of results (tsysreports.Total), grouped by priority (tsysHomepage: 1 high priority, 2 important, 3 informational).
// The page shown is the widget's state, chosen in its settings form; without one the first page is shown.
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;

namespace LS.Widgets
{
    public static class DashBoard
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm widgetForm, ref DropDownList selectPage, ref DataTable pages, ref DataTable reports, ref int alertReportRefresh)
        {
            var widget = (BaseControl)HttpContext.Current.Handler;
            widgetForm.Action = widget.FormAction;
            pages = DB.ExecuteDataset("SELECT PageID, Pagename FROM tsysPages ORDER BY PageID");
            selectPage.Items.Clear();
            foreach (DataRow p in pages.Rows) selectPage.Items.Add(new ListItem(Convert.ToString(p["Pagename"]), Convert.ToString(p["PageID"])));

            if (widget.IsSaveState())
            {
                var chosen = selectPage.Items.FindByValue(HttpContext.Current.Request.Form[selectPage.UniqueID] ?? "");
                if (chosen != null)
                {
                    widget.State = new XElement("state", new XElement("page", chosen.Value));
                    widget.SaveState();
                }
            }
            else
                widget.LoadState();

            var page = selectPage.Items.FindByValue((string)widget.State?.Element("page") ?? "") ?? (selectPage.Items.Count > 0 ? selectPage.Items[0] : null);
            if (page != null) page.Selected = true;
            reports = DB.ExecuteDataset("SELECT tsysHomepage.HomepageQuery, tsysreports.Reporttitle AS HomepageTitle, tsysHomepage.Priority AS priority, " +
                                        "tsysHomepage.Showcolor AS showcolor, tsysreports.Total FROM tsysHomepage JOIN tsysreports ON tsysreports.Reportquery = tsysHomepage.HomepageQuery " +
                                        "WHERE tsysHomepage.PageID = @page ORDER BY tsysHomepage.Priority, tsysHomepage.Sortorder",
                DB.NewDBParameter("@page", page == null ? 0 : int.Parse(page.Value)));
            var refresh = DB.ExecuteScalar("SELECT AlertReportRefresh FROM TsysConfig");
            alertReportRefresh = refresh == null || refresh is DBNull ? -1 : Convert.ToInt32(refresh);
        }
    }
}
