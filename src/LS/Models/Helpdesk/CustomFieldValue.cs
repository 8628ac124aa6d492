namespace LS.Models.Helpdesk
{
    /// <summary>One choice of a helpdesk custom field of the list kind (htblcustomfieldvalues).</summary>
    public class CustomFieldValue
    {
        public int ValueID { get; set; }
        public string Name { get; set; } = "";
    }
}
