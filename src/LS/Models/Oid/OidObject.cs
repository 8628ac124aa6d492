using System.Collections.Generic;

namespace LS.Models.Oid
{
    /// <summary>An object of a MIB definition as the MIB browser shows it (its info dialog gets it as JSON, `?action=oidinfo&amp;data=`):
    /// the OID, its names and the definition's clauses.</summary>
    public class OidObject
    {
        public string Oid { get; set; }
        public List<string> Names { get; set; } = new List<string>();
        public string Module { get; set; }
        public string Usage { get; set; }
        public string Type { get; set; }
        public string Syntax { get; set; }
        public string DisplayHint { get; set; }
        public string Access { get; set; }
        public string Status { get; set; }
        public List<string> Descriptions { get; set; } = new List<string>();
        public List<string> Asn1Oids { get; set; } = new List<string>();
        public List<string> IriOids { get; set; } = new List<string>();
        public string IriByOidInfo { get; set; }
        public List<string> Mibs { get; set; } = new List<string>();
    }
}
