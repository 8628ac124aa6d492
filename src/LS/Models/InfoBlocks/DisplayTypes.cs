namespace LS.Models.InfoBlocks
{
    /// <summary>The kind of block InfoBlock.aspx?type= shows: a static one names its block by static=id.</summary>
    public enum DisplayTypes { Static = 0 }
}
