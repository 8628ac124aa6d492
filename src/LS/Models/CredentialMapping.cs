// A credential mapping of the credentials page: what it maps to (Type, the mapped item's key ItemID and its text Mapping) and the
// credentials it holds in their priority order, keyed by position.
using System.Collections.Generic;

namespace LS.Models
{
    public class CredentialMapping
    {
        public Enums.CredentialMappingType Type { get; set; }
        public string ItemID { get; set; }
        public string Mapping { get; set; }
        public SortedDictionary<int, MappedCredential> Credentials { get; set; } = new SortedDictionary<int, MappedCredential>();

        public class MappedCredential
        {
            public int CredID { get; set; }
            public string Name { get; set; }
            public Enums.CredentialType Type { get; set; }
            public string Icon => Enums.CredentialTypeMethods.GetIcon(Type);
        }
    }
}
