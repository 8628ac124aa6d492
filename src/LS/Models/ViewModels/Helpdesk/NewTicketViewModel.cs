using System.Data;
using LS.Models.Helpdesk;

namespace LS.Models.ViewModels.Helpdesk
{
    /// <summary>What the new ticket page shows: the asset (?aid) and the user (?uid) the ticket is for, whether
    /// users may add cc users, and the ticket type it starts with.</summary>
    public class NewTicketViewModel
    {
        public DataTable Asset { get; set; } = new DataTable();
        public DataTable ForUser { get; set; } = new DataTable();
        public bool ClientCc { get; set; }
        public TicketType DefaultTicketType { get; set; }
        public TicketType InitialTicketType { get; set; }
    }
}
