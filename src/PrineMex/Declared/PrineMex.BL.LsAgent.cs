// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.LsAgent;

public partial class LsAgentConfigManager : Miletra.Scanning.Mac.ILsAgentConfigManager
{
    public PrineMex.Domain.Mac.LsAgentConfig CreateConfig(object agentKey, System.Guid groupId, string version) => throw new NotImplementedException();
}

