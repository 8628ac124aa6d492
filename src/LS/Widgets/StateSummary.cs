// The state summary widget (Widgets/StateSummary.aspx): the tickets counted per state (columns) and per agent, priority,
// ticket type or source (report 1-4, rows), leaving out the states the widget's settings exclude. The settings (report,
// excluded state ids) are the widget's state; rows come ordered by group, then by state as the columns are.
using System;
using System.Data;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;

namespace LS.Widgets
{
    public static class StateSummary
    {
        private static readonly string[] Groups =
        {
            "IFNULL(u.name, IFNULL(u.username, '')) AS uname, IFNULL(u.username, '') AS username, IFNULL(u.userdomain, '') AS userdomain, IFNULL(t.agentid, 0) AS userid|" +
            "LEFT JOIN htblusers u ON u.userid = t.agentid|uname, username, userdomain, userid",
            "IFNULL(p.priorityname, '') AS uname, IFNULL(t.priorityid, 0) AS priority, IFNULL(p.color, '') AS color|LEFT JOIN htblpriorities p ON p.priorityid = t.priorityid|uname, priority, color",
            "IFNULL(y.typename, '') AS uname, IFNULL(t.tickettypeid, 0) AS tickettypeid, IFNULL(y.icon, '') AS icon|LEFT JOIN htbltickettypes y ON y.tickettypeid = t.tickettypeid|uname, tickettypeid, icon",
            "IFNULL(o.name, '') AS uname, IFNULL(t.sourceid, 0) AS sourceid, IFNULL(o.icon, '') AS icon|LEFT JOIN htblsource o ON o.sourceid = t.sourceid|uname, sourceid, icon",
        };

        public static void Load(object sender, EventArgs e, ref HtmlForm widgetForm, ref DataTable result, ref string title, ref DropDownList report, ref DataTable states,
            ref HiddenField excludestates, ref DataTable allstates, ref string statesstr)
        {
            var state = WidgetState.Load(widgetForm, form => new XElement("state", new XElement("report", int.TryParse(form["report"], out var r) && r >= 1 && r <= 4 ? r : 1),
                new XElement("exclude", string.Join(",", (form["excludestates"] ?? "").Split(',').Where(id => int.TryParse(id, out _))))));
            var selection = (int?)state?.Element("report") ?? 1;
            var exclude = ((string)state?.Element("exclude") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();

            report.Items.Clear();
            report.Items.Add(new ListItem(Tr.Do("Agent"), "1"));
            report.Items.Add(new ListItem(Tr.Do("Priority"), "2"));
            report.Items.Add(new ListItem(Tr.Do("Ticket type"), "3"));
            report.Items.Add(new ListItem(Tr.Do("Source"), "4"));
            report.SelectedValue = selection.ToString();
            excludestates.Value = string.Join(",", exclude);
            title = Tr.Do("State summary") + " - " + report.SelectedItem.Text;

            allstates = DB.ExecuteDataset("SELECT ticketstateid, statename, color, resolved, closed, fill FROM htblticketstates ORDER BY ticketstateid");
            states = allstates.Clone();
            foreach (DataRow s in allstates.Rows)
                if (!exclude.Contains(Convert.ToInt32(s["ticketstateid"]))) states.ImportRow(s);
            statesstr = string.Join(",", allstates.Rows.Cast<DataRow>().Select(s => s["ticketstateid"].ToString()));

            var group = Groups[selection - 1].Split('|');
            result = DB.ExecuteDataset("SELECT " + group[0] + ", t.ticketstateid, COUNT(*) AS Total FROM htblticket t " + group[1] + " WHERE t.spam = 0" +
                                       (exclude.Count > 0 ? " AND t.ticketstateid NOT IN (" + string.Join(",", exclude) + ")" : "") +
                                       " GROUP BY " + group[2] + ", t.ticketstateid ORDER BY " + group[2] + ", t.ticketstateid");
        }
    }
}
