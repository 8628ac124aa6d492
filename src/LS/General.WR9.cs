namespace LS
{
    public static partial class General
    {
        /// <summary>How InfoBlock.aspx?type= shows a block: in full (with its text and link).</summary>
        public enum InfoBlockType { Full = 0 }
    }
}
