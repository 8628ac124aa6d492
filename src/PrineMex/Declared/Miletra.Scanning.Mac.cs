// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.Scanning.Mac;

public partial interface ILsAgentConfigManager
{
    PrineMex.Domain.Mac.LsAgentConfig CreateConfig(object agentKey, System.Guid groupId, string version);
}

public partial interface IMacOsFirewallScanning
{
}

public partial class MacOsFirewallScanning : Miletra.Scanning.Mac.IMacOsFirewallScanning
{
}
