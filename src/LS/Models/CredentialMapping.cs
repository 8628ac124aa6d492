using System.Collections.Generic;
using System.Linq;

namespace LS.Models
{
    /// <summary>One scanning target (IP range, domain, Windows asset, IP address) and the credentials mapped to it.</summary>
    public class CredentialMapping
    {
        public string Kind { get; set; } = "";
        public string Target { get; set; } = "";
        public Dictionary<int, MappingCredential> Credentials { get; set; } = new Dictionary<int, MappingCredential>();

        public static string[] GetToStringPropertyNames() => new[] { "Kind", "Target" };
        public string[] GetToStringPropertyValues() => new[] { Kind, Target };
        public override string ToString() => Helpdesk.CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues()) + "\n" +
                                              string.Join("\n", Credentials.Values.Select(c => "Credential: " + c.Name + " (" + c.Type + ")"));
    }
}
