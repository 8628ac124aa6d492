namespace LS.Models.Helpdesk
{
    /// <summary>One choice of a helpdesk custom field of the list kind (htblcustomfieldvalues).</summary>
    public class CustomFieldValue
    {
        public int ValueID { get; set; }
        public string Name { get; set; } = "";

        // the website cache page (configuration/Cache) lists these columns; ToString gives one "name: value" line each
        public static string[] GetToStringPropertyNames() => new[] { "ID", "Name" };
        public string[] GetToStringPropertyValues() => new[] { ValueID.ToString(), Name };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
