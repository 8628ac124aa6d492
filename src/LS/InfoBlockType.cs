namespace LS
{
    /// <summary>Kinds of info block a page asks InfoBlock.aspx for by type= (the report page's notes on lifecycle and normalized software data).</summary>
    public enum InfoBlockType { LifecycleData = 1, SoftwareNormalization = 2 }
}
