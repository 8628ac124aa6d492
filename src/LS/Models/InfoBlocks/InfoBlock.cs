namespace LS.Models.InfoBlocks
{
    /// <summary>Kinds of info block as the mail options page names them in InfoBlock.aspx's type= (InfoBlock.aspx goes by static= alone).</summary>
    public static class InfoBlock
    {
        public enum Type { Static = InfoBlockType.Static, EducationalHintStatic = 1 }
    }
}
