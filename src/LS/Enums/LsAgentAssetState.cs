using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>An agent's state (tblEchoAssets.Status, the scanning service's EchoAssetStatus: 0 activated, 1 disabled); Deleted is the
    /// state of an agent removed from its group, which the agents list leaves out of its filter.</summary>
    public enum LsAgentAssetState
    {
        [Description("Enabled")] Enabled = 0,
        [Description("Disabled")] Disabled = 1,
        [Description("Deleted")] Deleted = 2,
    }
}
