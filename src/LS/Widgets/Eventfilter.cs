// The event filter widget (Widgets/eventfilter.aspx): the events (tblNtlog) of the last X days that match all of its filters,
// newest first per asset and source, at most "number of rows" of them. A filter is a field (1 computer, 2 event id, 3 event
// type, 4 log file, 5 source, 6 user, 7 domain, 8 message, 9 domain role), an operator (1 equal, 2 not equal, 3 like, 4 not
// like) and a value; the filters and the title, days, height and rows are the widget's state
// (<state><filters><filter><selector/><operator/><filter/></filter>...</filters>...</state>).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;

namespace LS.Widgets
{
    public static class Eventfilter
    {
        private static readonly Dictionary<string, string> Fields = new Dictionary<string, string>
        {
            ["1"] = "a.AssetName", ["2"] = "n.Eventcode", ["3"] = "n.Eventtype", ["4"] = "n.Logfile", ["5"] = "n.SourcenameID", ["6"] = "n.User",
            ["7"] = "a.Domain", ["8"] = "IFNULL(m.Message, n.Message)", ["9"] = "c.Domainrole",
        };
        private static readonly Dictionary<string, string> Operators = new Dictionary<string, string> { ["1"] = "=", ["2"] = "<>", ["3"] = "LIKE", ["4"] = "NOT LIKE" };

        public static void Load(object sender, EventArgs e, ref HtmlForm widgetForm, ref DataTable domainroles, ref XElement filters, ref string height,
            ref DataTable ntlogfiles, ref DataTable result, ref DataTable sources, ref string title, ref TextBox txtdays, ref TextBox txttitle,
            ref TextBox txttop, ref TextBox txtheight, ref TextBox nrFilters)
        {
            var widget = (BaseControl)HttpContext.Current.Handler;
            var form = HttpContext.Current.Request.Form;
            widgetForm.Action = widget.FormAction;
            domainroles = DB.ExecuteDataset("SELECT Domainrole, Domainrolename FROM tsysDomainRoles ORDER BY Domainrole");
            ntlogfiles = DB.ExecuteDataset("SELECT LogfileID, Logfile FROM tblNtlogFile ORDER BY Logfile");
            sources = DB.ExecuteDataset("SELECT SourcenameID, Sourcename FROM tblNtlogSource ORDER BY Sourcename");

            if (widget.IsSaveState())
            {
                // rows the form's script numbered 1..nrFilters; deleted rows leave gaps; a row needs a known field and operator
                var saved = new XElement("filters");
                int.TryParse(form[nrFilters.UniqueID], out var rows);
                for (int i = 1; i <= Math.Min(rows, 100); i++)
                    if (Fields.ContainsKey(form["selec" + i] ?? "") && Operators.ContainsKey(form["oper" + i] ?? "") && form["filter" + i] != null)
                        saved.Add(new XElement("filter", new XElement("selector", form["selec" + i]), new XElement("operator", form["oper" + i]), new XElement("filter", form["filter" + i])));
                widget.State = new XElement("state", saved, new XElement("title", (form[txttitle.UniqueID] ?? "").Trim()),
                    new XElement("days", Positive(form[txtdays.UniqueID], 7)), new XElement("height", Positive(form[txtheight.UniqueID], 300)),
                    new XElement("top", Positive(form[txttop.UniqueID], 50)));
                widget.SaveState();
            }
            else
                widget.LoadState();

            var s = widget.State;
            filters = s?.Element("filters") ?? new XElement("filters");
            title = string.IsNullOrEmpty((string)s?.Element("title")) ? "Event filter" : (string)s.Element("title");
            int days = (int?)s?.Element("days") ?? 7, top = (int?)s?.Element("top") ?? 50;
            height = ((int?)s?.Element("height") ?? 300).ToString();
            txttitle.Text = (string)s?.Element("title") ?? "";
            txtdays.Text = days.ToString();
            txtheight.Text = height;
            txttop.Text = top.ToString();
            nrFilters.Text = filters.Elements().Count().ToString();

            var where = "n.TimeGenerated >= NOW() - INTERVAL @days DAY";
            var parameters = new List<System.Data.IDbDataParameter> { DB.NewDBParameter("@days", days) };
            foreach (var filter in filters.Elements())
            {
                var value = (string)filter.Element("filter");
                var field = Fields[(string)filter.Element("selector")];
                if ((string)filter.Element("selector") == "4") // a log file is chosen by its id
                    value = Convert.ToString(DB.ExecuteScalar("SELECT Logfile FROM tblNtlogFile WHERE LogfileID = @id", DB.NewDBParameter("@id", value))) ?? "";
                where += " AND " + field + " " + Operators[(string)filter.Element("operator")] + " @f" + parameters.Count;
                parameters.Add(DB.NewDBParameter("@f" + parameters.Count, value));
            }
            parameters.Add(DB.NewDBParameter("@top", top));
            result = DB.ExecuteDataset("SELECT n.AssetID, a.AssetName, n.Sourcename, n.Eventtype, n.TimeGenerated, n.Eventcode AS eventcode, IFNULL(m.Message, n.Message) AS Message" +
                " FROM tblNtlog n JOIN tblAssets a ON a.AssetID = n.AssetID LEFT JOIN tblNtlogMessage m ON m.MessageID = n.MessageID" +
                " LEFT JOIN tblComputersystem c ON c.AssetID = n.AssetID WHERE " + where +
                " ORDER BY a.AssetName, n.AssetID, n.Sourcename, n.TimeGenerated DESC LIMIT @top", parameters.ToArray());
        }

        private static int Positive(string value, int otherwise) => int.TryParse(value, out var n) && n > 0 ? n : otherwise;
    }
}
