namespace LS.Enums
{
    /// <summary>The type= value InfoBlock.aspx takes (pages pass its name or its number; the page reads only static=), the look of a
    /// page's info block.</summary>
    public enum InfoBlockType { StaticInfoBlock = 0, Info = StaticInfoBlock, Information = StaticInfoBlock, InfoContainer = StaticInfoBlock }
}
