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
    }
}
