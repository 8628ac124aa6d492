namespace LS.Enums
{
    /// <summary>Cleanup rules a linked cloud site keeps to itself (the server options page then shows their info block instead).</summary>
    [System.Flags]
    public enum BlockInOnPrem
    {
        None = 0,
        BlockInOnPremDeviceGroup = 1,
        BlockInOnPremUser = 2,
    }
}
