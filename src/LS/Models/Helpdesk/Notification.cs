using System;

namespace LS.Models.Helpdesk
{
    /// <summary>A change to a ticket the agent follows (a ticket history entry), shown in the notifications menu.</summary>
    public class Notification
    {
        public int HistoryID { get; set; }
        public int TicketID { get; set; }
        public string Subject { get; set; } = "";
        public DateTime Date { get; set; }
        /// <summary>The user who made the change.</summary>
        public int UserID { get; set; }
        public string Name { get; set; } = "";
        public string PriorityName { get; set; } = "";
        public string PriorityColor { get; set; } = "";
        /// <summary>Kind of history entry; 19 = done by a dispatching rule.</summary>
        public int TypeID { get; set; }
        public string Type { get; set; } = "";
        public string Action { get; set; } = "";
        public string ActionName { get; set; } = "";
        public string IconColor { get; set; } = "";
        public string RuleName { get; set; } = "";
    }
}
