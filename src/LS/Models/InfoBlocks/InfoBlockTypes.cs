namespace LS.Models.InfoBlocks
{
    /// <summary>The type= value the auto-update page passes to InfoBlock.aspx with its static blocks.</summary>
    public enum InfoBlockTypes { AutoUpdate = 0 }
}
