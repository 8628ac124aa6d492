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
    }
}
