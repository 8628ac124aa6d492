// The SLA widget (Widgets/Unresolved.aspx): the agent's open tickets (not in a resolved state) with an SLA deadline, the
// initial response deadline (htblticket.slainitial) and/or the resolution deadline (slaresolved) as the widget's settings
// choose, soonest first. slatime is the time left as an offset from 1900-01-01 (before it: overdue), as the page reads it.
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;

namespace LS.Widgets
{
    public static class Unresolved
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm widgetForm, ref HtmlInputCheckBox initial, ref HtmlInputCheckBox resolved, ref string title,
            ref DataTable tickets, ref HtmlInputText slawidgetheight)
        {
            var state = WidgetState.Load(widgetForm, form => new XElement("state", new XElement("initial", form["initial"] != null),
                new XElement("resolved", form["resolved"] != null), new XElement("height", int.TryParse(form["slawidgetheight"], out var h) && h > 0 ? h : 300)));
            initial.Checked = (bool?)state?.Element("initial") ?? true;
            resolved.Checked = (bool?)state?.Element("resolved") ?? true;
            slawidgetheight.Value = ((int?)state?.Element("height") ?? 300).ToString();
            title = Tr.Do("SLA");
            var parts = new System.Collections.Generic.List<string>();
            const string open = "FROM htblticket t JOIN htblticketstates s ON s.ticketstateid = t.ticketstateid WHERE t.spam = 0 AND s.resolved = 0 " +
                                "AND (t.agentid = @agent OR t.ticketid IN (SELECT tt.ticketid FROM htblticketteam tt JOIN htblagentteam at ON at.teamid = tt.teamid WHERE at.agentid = @agent))";
            if (initial.Checked) parts.Add("SELECT t.ticketid, t.subject, 1 AS slatype, t.slainitial AS deadline " + open + " AND t.slainitial IS NOT NULL");
            if (resolved.Checked) parts.Add("SELECT t.ticketid, t.subject, 2 AS slatype, t.slaresolved AS deadline " + open + " AND t.slaresolved IS NOT NULL");
            tickets = parts.Count == 0 ? new DataTable()
                : DB.ExecuteDataset("SELECT * FROM (" + string.Join(" UNION ALL ", parts) + ") sla ORDER BY deadline", DB.NewDBParameter("@agent", User.Current().AgentId));
            if (!tickets.Columns.Contains("deadline")) { tickets.Columns.Add("ticketid", typeof(int)); tickets.Columns.Add("subject"); tickets.Columns.Add("slatype", typeof(int)); tickets.Columns.Add("deadline", typeof(DateTime)); }
            tickets.Columns.Add("slatime", typeof(DateTime));
            var zero = new DateTime(1900, 1, 1);
            foreach (DataRow r in tickets.Rows)
                r["slatime"] = zero + ((DateTime)r["deadline"] - DateTime.Now);
        }
    }
}
