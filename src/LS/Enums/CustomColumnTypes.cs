namespace LS.Enums
{
    /// <summary>Kinds of a custom asset field (tsysAssetCustomNames.Type).</summary>
    public enum CustomColumnTypes { Text = 0, Number = 1, Date = 2, Checkbox = 3, Combobox = 4, DateUs = 5, Currency = 6, Hyperlink = 7, Textarea = 8, DateTime = 9, Email = 10, Phone = 11, MultiSelect = 12 }
}
