using System.Collections.Generic;

namespace LS.Models.Helpdesk
{
    /// <summary>An automatic closing rule of the helpdesk: its name and the ticket types and states it closes.</summary>
    public class AutomaticClosingRule
    {
        public int RuleID { get; set; }
        public string Name { get; set; } = "";
        public List<int> TicketTypeIDs { get; set; } = new List<int>();
        public List<int> TicketStateIDs { get; set; } = new List<int>();

        public static string[] GetToStringPropertyNames() => new[] { "ID", "Name", "Ticket types", "Ticket states" };
        public string[] GetToStringPropertyValues() => new[] { RuleID.ToString(), Name, string.Join(", ", TicketTypeIDs), string.Join(", ", TicketStateIDs) };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
