using System.Collections.Generic;

namespace LS.WS.Exclude
{
    /// <summary>Helpdesk figures the main master hands to its scripts: open tickets per ticket filter tab of an agent.</summary>
    public class JsHelpdeskCache
    {
        public Dictionary<string, int> TabTicketCount { get; } = new Dictionary<string, int>();
    }
}
