// The helpdesk report widget (Widgets/HelpdeskReport.aspx): one helpdesk report (htblreports) the widget's settings pick, with
// the list's height and how many rows to show; the page's script then asks ReportJson.aspx?hd=1&det=<report>&top= for the
// rows. The settings are the widget's state: until they are saved the widget shows its settings form only.
using System;
using System.Data;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using LS.Controllers.Helpdesk;

namespace LS.Widgets
{
    public static class HelpdeskReport
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm widgetForm, ref int count, ref DataTable dschanges, ref string errormessage, ref bool hasassetid,
            ref bool hasthestate, ref string height, ref DataTable result, ref string title, ref DropDownList report, ref TextBox txtheight, ref TextBox txtTop, ref int top)
        {
            var reports = HDReportController.GetClonedCachedReports().Values.OrderBy(r => r.Name).ToList();
            var state = WidgetState.Load(widgetForm, form => new XElement("state", new XElement("report", int.TryParse(form["report"], out var id) ? id : 0),
                new XElement("height", int.TryParse(form["txtheight"], out var h) && h > 0 ? h.ToString() : ""),
                new XElement("top", int.TryParse(form["txtTop"], out var t) && t > 0 ? t : 0)));
            report.Items.Clear();
            foreach (var r in reports) report.Items.Add(new ListItem(Tr.Do(r.Name), r.ReportID.ToString()));
            var chosen = reports.FirstOrDefault(r => r.ReportID == ((int?)state?.Element("report") ?? 0)) ?? reports.FirstOrDefault();
            if (chosen != null) report.SelectedValue = chosen.ReportID.ToString();
            else errormessage = Tr.Do("There are no helpdesk reports.");
            title = chosen == null ? Tr.Do("Helpdesk report") : Tr.Do(chosen.Name);
            height = (string)state?.Element("height") ?? "";
            top = (int?)state?.Element("top") ?? 0;
            txtheight.Text = height;
            txtTop.Text = top == 0 ? "" : top.ToString();
        }
    }
}
