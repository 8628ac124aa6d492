namespace LS.Enums
{
    /// <summary>An agent's state (tblEchoAssets.Status, the scanning service's EchoAssetStatus: 0 activated, 1 disabled).</summary>
    public enum LsAgentAssetState
    {
        Enabled = 0,
        Disabled = 1,
    }
}
