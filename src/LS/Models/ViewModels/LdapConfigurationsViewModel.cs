// The LDAP(S) configurations list of a scanning server (Scanning/ScanningMethods/LdapConfigurations.aspx): its filters as typed,
// the filter box that had the focus, the registered scanning servers and the configurations shown.
using System.Collections.Generic;

namespace LS.Models.ViewModels
{
    public class LdapConfigurationsViewModel
    {
        public string Selected { get; set; }
        public string Description { get; set; }
        public string Dns { get; set; }
        public string Netbios { get; set; }
        public string Ldap { get; set; }
        public string Ldaps { get; set; }
        public IEnumerable<string> ServerNames { get; set; } = new List<string>();
        public List<LdapConfiguration> Configurations { get; set; } = new List<LdapConfiguration>();
    }
}
