namespace LS
{
    /// <summary>What an agent is doing when his team limits the tickets he sees (HelpdeskActions.GetTeamLimitation).</summary>
    public enum AgentProcesses { Tickets = 1, Related = 2 }
}
