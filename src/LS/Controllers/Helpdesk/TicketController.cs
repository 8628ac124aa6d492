using LS.Enums;

namespace LS.Controllers.Helpdesk
{
    public static class TicketController
    {
        /// <summary>The current user may edit the ticket: an active helpdesk agent with the right to edit tickets.</summary>
        public static bool HasEditRights(int ticketId)
        {
            var user = User.Current();
            return ticketId > 0 && user.IsAgent() && !user.Inactive && user.IsInRole(Permission.EditTickets);
        }

        /// <summary>A ticket's number and subject (htblticket); null when there is none.</summary>
        public static Models.Helpdesk.TicketInfo GetTicket(int ticketId) =>
            DB.ExecuteScalar("SELECT subject FROM htblticket WHERE ticketid = @id", DB.NewDBParameter("@id", ticketId)) is string subject
                ? new Models.Helpdesk.TicketInfo { TicketID = ticketId, Subject = subject } : null;

        /// <summary>The current user may see the ticket: it is one of the user's own, or the user is an agent allowed to see
        /// all tickets, or it is assigned to the agent, subscribed to, or of one of the agent's teams.</summary>
        public static bool HasTicketAccess(int ticketId)
        {
            var user = User.Current();
            var sql = "SELECT COUNT(*) FROM htblticket WHERE ticketid = @id AND (fromuserid = @userid" +
                      (!user.IsAgent() ? "" : user.IsInRole(Permission.ViewAllTickets) ? " OR 1 = 1" :
                          " OR agentid = @userid OR ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @userid)" +
                          " OR ticketid IN (SELECT htblticketteam.ticketid FROM htblticketteam JOIN htblagentteam ON htblagentteam.teamid = htblticketteam.teamid WHERE htblagentteam.agentid = @userid)") + ")";
            return System.Convert.ToInt32(DB.ExecuteScalar(sql, DB.NewDBParameter("@id", ticketId), DB.NewDBParameter("@userid", user.UserId))) > 0;
        }
    }
}
