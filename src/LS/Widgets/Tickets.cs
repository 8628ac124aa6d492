// The my-tickets widget (Widgets/Tickets.aspx): the agent's tickets that are not closed, counted per state; type "1" counts
// the tickets assigned to the agent, type "2" (the default) those of the agent's teams. The type is the widget's state.
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;

namespace LS.Widgets
{
    public static class Tickets
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm widgetForm, ref string title, ref string type, ref DataTable data)
        {
            var state = WidgetState.Load(widgetForm, form => new XElement("state", new XElement("type", form["type"] == "1" ? "1" : "2")));
            type = (string)state?.Element("type") ?? type;
            title = type == "1" ? Tr.Do("My assigned tickets") : Tr.Do("My teams' tickets");
            var user = User.Current();
            data = DB.ExecuteDataset(
                "SELECT s.ticketstateid, s.statename, s.color, COUNT(DISTINCT t.ticketid) AS amount FROM htblticket t JOIN htblticketstates s ON s.ticketstateid = t.ticketstateid " +
                "WHERE t.spam = 0 AND s.closed = 0 AND (" + (type == "1" ? "t.agentid = @agent" :
                "t.ticketid IN (SELECT tt.ticketid FROM htblticketteam tt JOIN htblagentteam at ON at.teamid = tt.teamid WHERE at.agentid = @agent)") + ") " +
                "GROUP BY s.ticketstateid, s.statename, s.color ORDER BY s.ticketstateid", DB.NewDBParameter("@agent", user.AgentId));
        }
    }
}
