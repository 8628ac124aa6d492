namespace LS.Models.Assets
{
    /// <summary>One of the 20 custom asset fields (tsysAssetCustomNames): column name, display name, kind
    /// (Enums.CustomColumnTypes) and the comma-separated values of a combobox.</summary>
    public class CustomField
    {
        public string CustomName { get; set; }
        public string DisplayName { get; set; }
        public int Type { get; set; }
        public string Values { get; set; } = "";
    }
}
