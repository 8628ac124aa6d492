using System;
using PrineMex.Domain.Mac;

namespace Miletra.Echo.Server.Domain;

/// <summary>What the agent scans for: the scanning server and this computer's agent key as LsAgent.ini gives them, and the
/// server's last answer.</summary>
public class ScanConfig
{
    public string ServerAddress { get; set; }
    public int Port { get; set; }
    /// <summary>As the ini holds it: the server reads it as a GUID.</summary>
    public string AgentKey { get; set; }
    public LsAgentConfig Current { get; set; }
    public Uri LsAgentUri => new($"https://{ServerAddress}:{Port}/lsagent");
}
