namespace LS.Models.InfoBlocks
{
    /// <summary>The type= value InfoBlock.aspx takes, as the website cache page names it (the values of InfoBlockType).</summary>
    public enum TypeID { Static = InfoBlockType.Static }
}
