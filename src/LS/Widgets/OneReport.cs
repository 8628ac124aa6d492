// The report widget (Widgets/onereport.aspx): one report (tsysreports) chosen in its settings form, with the height of its
// box and the number of rows to show; the widget's script loads the rows from ReportJson.aspx. The choice is the widget's
// state; until one is saved the widget shows only its settings form.
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;

namespace LS.Widgets
{
    public static class OneReport
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm widgetForm, ref int count, ref DataTable dschanges, ref string errormessage,
            ref bool hasassetid, ref bool hasthestate, ref string height, ref DataTable result, ref string title, ref DropDownList report,
            ref TextBox txtheight, ref TextBox txtTop, ref int top)
        {
            var widget = (BaseControl)HttpContext.Current.Handler;
            var form = HttpContext.Current.Request.Form;
            widgetForm.Action = widget.FormAction;
            var reports = DB.ExecuteDataset("SELECT Reportquery, Reporttitle FROM tsysreports ORDER BY Reporttitle");
            report.Items.Clear();
            foreach (DataRow r in reports.Rows) report.Items.Add(new ListItem(Convert.ToString(r["Reporttitle"]), Convert.ToString(r["Reportquery"])));

            if (widget.IsSaveState() && report.Items.FindByValue(form[report.UniqueID] ?? "") != null)
            {
                widget.State = new XElement("state", new XElement("report", form[report.UniqueID]),
                    new XElement("height", int.TryParse(form[txtheight.UniqueID], out var h) && h > 0 ? h.ToString() : ""),
                    new XElement("top", int.TryParse(form[txtTop.UniqueID], out var t) && t > 0 ? t : 10));
                widget.SaveState();
            }
            else
                widget.LoadState();

            top = 10;
            height = "";
            var chosen = widget.State == null ? null : report.Items.FindByValue((string)widget.State.Element("report") ?? "");
            if (chosen == null)
            {
                widget.State = null; // no report (or one that no longer exists): the settings form only
                return;
            }
            chosen.Selected = true;
            title = chosen.Text;
            height = (string)widget.State.Element("height") ?? "";
            int.TryParse((string)widget.State.Element("top"), out top);
            txtheight.Text = height;
            txtTop.Text = top.ToString();
        }
    }
}
