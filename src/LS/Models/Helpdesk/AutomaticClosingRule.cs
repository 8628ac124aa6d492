using System.Collections.Generic;
using System.Linq;

namespace LS.Models.Helpdesk
{
    /// <summary>An automatic closing rule of the helpdesk: its name and the ticket types and states it closes.</summary>
    public class AutomaticClosingRule
    {
        public int RuleID { get; set; }
        public string Name { get; set; } = "";
        public List<int> TicketTypeIDs { get; set; } = new List<int>();
        public List<int> TicketStateIDs { get; set; } = new List<int>();
        // WR-8: the helpdesk e-mail page's view of the rule: its reminders (time in days or hours, mailed or not) and closing time
        public int AutoCloseID => RuleID;
        public int Time1 { get; set; }
        public int Time2 { get; set; }
        public int Time3 { get; set; }
        public bool Day1 { get; set; }
        public bool Day2 { get; set; }
        public bool Day3 { get; set; }
        public bool Mail1 { get; set; }
        public bool Mail2 { get; set; }
        public string PrintTicketStates() => EmailTemplate.Print(TicketStateIDs, Controllers.Helpdesk.StateController.GetClonedCachedStates().ToDictionary(s => s.Key, s => s.Value.Name));
        public string PrintTicketTypes() => EmailTemplate.Print(TicketTypeIDs, Controllers.Helpdesk.TicketTypeController.GetClonedCachedTicketTypes().ToDictionary(t => t.Key, t => t.Value.Name));

        public static string[] GetToStringPropertyNames() => new[] { "ID", "Name", "Ticket types", "Ticket states" };
        public string[] GetToStringPropertyValues() => new[] { RuleID.ToString(), Name, string.Join(", ", TicketTypeIDs), string.Join(", ", TicketStateIDs) };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
