// What /lsagent answers an agent (LsAgentManager, as protobuf): the installation's agent key for the relay (none while the relay has
// none), the agent's group, the client version this server offers, whether the group updates its agents, and when the agent scans next.
using ProtoBuf;

namespace PrineMex.Domain.Mac;

[ProtoContract]
public partial class LsAgentConfig
{
    [ProtoMember(1)] public string AgentKey { get; set; }
    [ProtoMember(2)] public string GroupId { get; set; }
    [ProtoMember(3)] public string Version { get; set; }
    [ProtoMember(4)] public bool AutoUpdate { get; set; }
    /// <summary>UTC.</summary>
    [ProtoMember(5)] public System.DateTime NextScan { get; set; }
}
