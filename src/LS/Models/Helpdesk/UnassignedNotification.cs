using System;

namespace LS.Models.Helpdesk
{
    /// <summary>A ticket no agent is assigned to, shown in the unassigned tickets menu.</summary>
    public class UnassignedNotification
    {
        public int TicketID { get; set; }
        public string Subject { get; set; } = "";
        public DateTime Date { get; set; }
        public Priority Priority { get; set; } = new Priority();
        public TicketType TicketType { get; set; } = new TicketType();
        public string Icon => TicketType.Icon;
    }
}
