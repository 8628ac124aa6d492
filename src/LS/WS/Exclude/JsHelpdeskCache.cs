using System.Collections.Generic;

namespace LS.WS.Exclude
{
    /// <summary>Helpdesk figures the main master hands to its scripts: open tickets per ticket filter tab of an agent.</summary>
    public class JsHelpdeskCache
    {
        public Dictionary<string, int> TabTicketCount { get; } = new Dictionary<string, int>();
        // WR-5: the tasks widget (Widgets/Tasks.aspx) lists the user's event reminders of the helpdesk cache
        public List<Models.Helpdesk.EventNotification> EventReminders { get; set; } = new List<Models.Helpdesk.EventNotification>();
    }
}
