using System.Collections.Generic;

namespace LS.Models.Helpdesk
{
    /// <summary>A helpdesk agent (htblagents): the user behind it (Client), whether active, and its teams.</summary>
    public class Agent
    {
        public int AgentID { get; set; }
        public bool Active { get; set; }
        public Client Client { get; set; }
        public Dictionary<int, Team> Teams { get; set; } = new Dictionary<int, Team>();

        // the website cache page (configuration/Cache) lists these columns; ToString gives one "name: value" line each
        public static string[] GetToStringPropertyNames() => new[] { "ID", "Name", "Username", "Domain", "Active", "Teams" };
        public string[] GetToStringPropertyValues() => new[] { AgentID.ToString(), Client?.Name ?? "", Client?.Username ?? "", Client?.Userdomain ?? "", Active.ToString(), string.Join(", ", System.Linq.Enumerable.Select(Teams.Values, t => t.Name)) };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
