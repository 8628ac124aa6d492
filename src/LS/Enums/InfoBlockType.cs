namespace LS.Enums
{
    /// <summary>The look of a page's info block (InfoBlock.aspx?type=).</summary>
    public enum InfoBlockType { Info = 0 }
}
