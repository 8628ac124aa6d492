// The follow-ups widget (Widgets/FollowUp.aspx): tickets flagged for a follow-up (htblfollowup: the agent who flagged it and
// the date, none for a dateless flag), report 1 those of the agent's teams' agents, report 2 the agent's own. Options are
// three 0/1 digits: show dateless ones, those due today or overdue, those due in a day or more. fld is the days until the
// follow-up; the flag is blue (dateless), red (overdue), orange (today) or green. Its settings are the widget's state.
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;

namespace LS.Widgets
{
    public static class FollowUp
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm widgetForm, ref string title, ref string options, ref DataTable tickets, ref int height, ref int report)
        {
            var state = WidgetState.Load(widgetForm, form => new XElement("state",
                new XElement("report", form["whichfollowups"] == "2" ? 2 : 1),
                new XElement("options", (form["show1"] != null ? "1" : "0") + (form["show2"] != null ? "1" : "0") + (form["show3"] != null ? "1" : "0")),
                new XElement("height", int.TryParse(form["followupheight"], out var h) && h > 0 ? h : 300)));
            report = (int?)state?.Element("report") ?? 1;
            options = (string)state?.Element("options") ?? "111";
            height = (int?)state?.Element("height") ?? 300;
            title = Tr.Do(report == 2 ? "My follow ups" : "Team follow ups");
            var agents = report == 2 ? "f.agentid = @agent"
                : "f.agentid IN (SELECT b.agentid FROM htblagentteam a JOIN htblagentteam b ON b.teamid = a.teamid WHERE a.agentid = @agent)";
            var shown = "(1 = 0" + (options[0] == '1' ? " OR f.followupdate IS NULL" : "") + (options[1] == '1' ? " OR DATEDIFF(f.followupdate, CURDATE()) <= 0" : "") +
                        (options[2] == '1' ? " OR DATEDIFF(f.followupdate, CURDATE()) >= 1" : "") + ")";
            tickets = DB.ExecuteDataset(
                "SELECT DISTINCT t.ticketid, t.subject, IFNULL(DATEDIFF(f.followupdate, CURDATE()), '') AS fld, CASE WHEN f.followupdate IS NULL THEN 'blue' " +
                "WHEN DATEDIFF(f.followupdate, CURDATE()) < 0 THEN 'red' WHEN DATEDIFF(f.followupdate, CURDATE()) = 0 THEN 'orange' ELSE 'green' END AS flagcolor, f.followupdate " +
                "FROM htblfollowup f JOIN htblticket t ON t.ticketid = f.ticketid WHERE " + agents + " AND " + shown + " ORDER BY f.followupdate IS NULL, f.followupdate, t.ticketid",
                DB.NewDBParameter("@agent", User.Current().AgentId));
        }
    }
}
