namespace LS.Enums
{
    /// <summary>Kind of a helpdesk custom ticket field (htblcustomfields.type).</summary>
    public enum CustomFieldType
    {
        Text = 1, TextArea = 2, Number = 3, Checkbox = 4, Dropdown = 5, Combobox = 6, RadioButtons = 7, MultiSelect = 8,
        Date = 9, DateTime = 10, Time = 11, Email = 12, Link = 13,
    }
}
