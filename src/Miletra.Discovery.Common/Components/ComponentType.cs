// Missing product code (Miletra.Discovery.Common.Components): the kinds of installed component 222/223 tell apart.
namespace Miletra.Discovery.Common.Components;

public enum ComponentType
{
    Discovery,
    AgentMonitor,
    ItAgent,
    OnDemandChecker
}
