namespace LS.Models.InfoBlocks
{
    /// <summary>The type= value InfoBlock.aspx takes for a block with a fixed id (see StaticInfoBlock.Type).</summary>
    public enum InfoBlockType { Static = 0 }
}
