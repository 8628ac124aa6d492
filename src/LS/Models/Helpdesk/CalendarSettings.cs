using System.Collections.Generic;

namespace LS.Models.Helpdesk
{
    /// <summary>What the user's calendar leaves out or limits to: agents and teams shown (empty: all), event types hidden.</summary>
    public class CalendarSettings
    {
        public List<int> FilteredAgents { get; set; } = new List<int>();
        public List<int> FilteredTeams { get; set; } = new List<int>();
        public List<int> DisabledEventTypes { get; set; } = new List<int>();
    }
}
