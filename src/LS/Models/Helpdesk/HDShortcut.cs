namespace LS.Models.Helpdesk
{
    /// <summary>A helpdesk keyboard shortcut (htblshortcuts): which action (ShortcutID) and its key code.</summary>
    public class HDShortcut
    {
        public int ShortcutID { get; set; }
        public string Code { get; set; }
    }
}
