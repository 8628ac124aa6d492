namespace LS.Enums
{
    /// <summary>An agent group's state (tblEchoGroups.Status, as the scanning service reads it: 1 disabled).</summary>
    public enum LsAgentGroupState
    {
        Enabled = 0,
        Disabled = 1,
    }
}
