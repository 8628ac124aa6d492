// The event summary widget (Widgets/eventsummary.aspx): the error events (tblNtlog, Eventtype 1) the scans found in the last
// X days, per source, on the Windows computers of a domain (any when empty) and role (servers, workstations or all; the
// role a scan read, tblComputersystem.Domainrole: 0-1 workstations, 2-5 servers). Its settings are the widget's state;
// until they are saved it shows nothing.
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using LS.Utility;

namespace LS.Widgets
{
    public static class EventSummary
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm widgetForm, ref int dayss, ref string displaydomainrole, ref string domain,
            ref DataTable result, ref int thedomainrole, ref TextBox txtdomain, ref TextBox days, ref DropDownList domainrole, ref TextBox txtLegendFontSize)
        {
            var widget = (BaseControl)HttpContext.Current.Handler;
            var form = HttpContext.Current.Request.Form;
            widgetForm.Action = widget.FormAction;
            domainrole.Items.Clear();
            domainrole.Items.Add(new ListItem("All", "0"));
            domainrole.Items.Add(new ListItem("Servers", "2"));
            domainrole.Items.Add(new ListItem("Workstations", "3"));

            if (widget.IsSaveState() && int.TryParse(form[days.UniqueID], out var d) && d > 0 && domainrole.Items.FindByValue(form[domainrole.UniqueID] ?? "") != null)
            {
                widget.State = new XElement("state", new XElement("domain", (form[txtdomain.UniqueID] ?? "").Trim()), new XElement("domainrole", form[domainrole.UniqueID]),
                    new XElement("days", d), new XElement("legendfontsize", OutputEncoder.SafeCssLength(form[txtLegendFontSize.UniqueID]) is var f && f != "" ? f : "12"));
                widget.SaveState();
            }
            else
                widget.LoadState();

            result = new DataTable();
            var s = widget.State;
            dayss = (int?)s?.Element("days") ?? 7;
            domain = (string)s?.Element("domain") ?? "";
            thedomainrole = (int?)s?.Element("domainrole") ?? 0;
            var role = domainrole.Items.FindByValue(thedomainrole.ToString());
            role.Selected = true;
            displaydomainrole = thedomainrole == 0 ? "" : role.Text;
            txtdomain.Text = domain;
            days.Text = dayss.ToString();
            txtLegendFontSize.Text = (string)s?.Element("legendfontsize") ?? "12";
            if (s == null) return;

            result = DB.ExecuteDataset("SELECT IFNULL(n.SourcenameID, 0) AS SourcenameID, n.Sourcename, MIN(n.Eventtype) AS Eventtype, COUNT(*) AS Total FROM tblNtlog n" +
                " JOIN tblAssets a ON a.AssetID = n.AssetID LEFT JOIN tblComputersystem c ON c.AssetID = n.AssetID" +
                " WHERE n.Eventtype = 1 AND n.TimeGenerated >= NOW() - INTERVAL @days DAY AND (@domain = '' OR a.Domain = @domain)" +
                " AND (@role = 0 OR (@role = 2 AND c.Domainrole >= 2) OR (@role = 3 AND c.Domainrole <= 1))" +
                " GROUP BY IFNULL(n.SourcenameID, 0), n.Sourcename ORDER BY Total DESC, n.Sourcename",
                DB.NewDBParameter("@days", dayss), DB.NewDBParameter("@domain", domain), DB.NewDBParameter("@role", thedomainrole));
        }
    }
}
