using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS.Controllers.Helpdesk;
using LS.Enums;

namespace LS.Models.Helpdesk
{
    /// <summary>A helpdesk e-mail template (htblemailtemplates): the kind of mail it is for, and whether it is used; for the helpdesk e-mail
    /// page also its name, reply type, whether the note history is added, and the states, types and priorities it is sent for (none: all).</summary>
    public class EmailTemplate
    {
        public int TemplateID { get; set; }
        public int TemplateType { get; set; }
        public bool Enabled { get; set; }
        // WR-8
        public string Name { get; set; } = "";
        public ReplyType ReplyType { get; set; }
        public bool AddNoteHistory { get; set; }
        public List<int> TicketStateIDs { get; set; } = new List<int>();
        public List<int> TicketTypeIDs { get; set; } = new List<int>();
        public List<int> PriorityIDs { get; set; } = new List<int>();

        public string PrintTicketStates() => Print(TicketStateIDs, StateController.GetClonedCachedStates().ToDictionary(s => s.Key, s => s.Value.Name));
        public string PrintTicketTypes() => Print(TicketTypeIDs, TicketTypeController.GetClonedCachedTicketTypes().ToDictionary(t => t.Key, t => t.Value.Name));
        public string PrintPriorities() => Print(PriorityIDs, PriorityController.GetClonedCachedPriorities().ToDictionary(p => p.Key, p => p.Value.Name));

        /// <summary>The names of the ids (HTML-encoded, one a line), "All" when the list is empty.</summary>
        internal static string Print(List<int> ids, Dictionary<int, string> names) =>
            ids.Count == 0 ? Tr.Do("All") : string.Join("<br/>", ids.Select(id => HttpUtility.HtmlEncode(names.TryGetValue(id, out var n) ? n : id.ToString())));

        public override string ToString() => CachedText.Lines(new[] { "ID", "Type", "Enabled" }, new[] { TemplateID.ToString(), TemplateType.ToString(), Enabled.ToString() });
    }
}
