using System.Collections.Generic;

namespace LS.Models.Helpdesk
{
    /// <summary>A helpdesk custom ticket field (htblcustomfields): its name, kind (Type: 1 text, 2 list, 3 check, …),
    /// list choices, whether it is linked to another field, and extra data.</summary>
    public class HDCustomField
    {
        public int FieldID { get; set; }
        public int HDCustomFieldID => FieldID;
        public string Name { get; set; } = "";
        public LS.Enums.CustomFieldType Type { get; set; }
        public bool Linked { get; set; }
        public string Data { get; set; } = "";
        public Dictionary<int, CustomFieldValue> Values { get; set; } = new Dictionary<int, CustomFieldValue>();
        public Dictionary<int, string> NameTranslations { get; set; } = new Dictionary<int, string>();
        public string GetNameTranslation(object lang = null) => HelpdeskNames.Translate(NameTranslations, Name, lang);

        // the website cache page (configuration/Cache) lists these columns; ToString gives one "name: value" line each
        public static string[] GetToStringPropertyNames() => new[] { "ID", "Name", "Type", "Data" };
        public string[] GetToStringPropertyValues() => new[] { FieldID.ToString(), Name, Type.ToString(), Data };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
