// A credential mapping (the credentials page, the website cache's list): what it maps to (Type, the mapped item's key ItemID
// and its text Mapping) and the credentials it holds in their priority order, keyed by position.
using System.Collections.Generic;
using System.Linq;

namespace LS.Models
{
    public class CredentialMapping
    {
        public Enums.CredentialMappingType Type { get; set; }
        public string ItemID { get; set; } = "";
        public string Mapping { get; set; } = "";
        public SortedDictionary<int, MappingCredential> Credentials { get; set; } = new SortedDictionary<int, MappingCredential>();

        public static string[] GetToStringPropertyNames() => new[] { "Kind", "Target" };
        public string[] GetToStringPropertyValues() => new[] { Extensions.EnumExtension.GetDescription(Type), Mapping };
        public override string ToString() => Helpdesk.CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues()) + "\n" +
                                              string.Join("\n", Credentials.Values.Select(c => "Credential: " + c.Name + " (" + c.Type + ")"));
    }
}
