namespace LS.Models
{
    /// <summary>A keyboard layout (tblKeyboardLayout): its name, variant and layout file (the link to its picture).</summary>
    public class KeyboardLayout
    {
        public string Identifier { get; set; }
        public string DisplayName { get; set; }
        public string Variant { get; set; }
        public string FileName { get; set; }
    }
}
