// An LDAP(S) configuration of a domain (tsysLdapConfigurations) as the scanning methods page lists and edits it, with the status
// of its last test on the listed scanning server (tsysLdapConfigurationServers). No Dns and no Netbios: the "All domains" entry.
using System;
using System.Collections.Generic;

namespace LS.Models
{
    public class LdapConfiguration
    {
        public int? LdapId { get; set; }
        public string Description { get; set; }
        public string Dns { get; set; }
        public string Netbios { get; set; }
        /// <summary>Null: that protocol is off.</summary>
        public int? LdapPort { get; set; }
        public int? LdapsPort { get; set; }
        /// <summary>0 test pending, 1 ok, 2 error (LdapConfigurationStatus).</summary>
        public int LdapStatus { get; set; }
        public int LdapsStatus { get; set; }
        public string LdapError { get; set; }
        public string LdapsError { get; set; }
        public DateTime? LastStatusCheck { get; set; }
        /// <summary>The scanning servers it targets, as the list shows them.</summary>
        public string Servers => string.Join(", ", ServerNames);
        public List<string> ServerNames { get; set; } = new List<string>();

        private bool AllDomains => string.IsNullOrEmpty(Dns) && string.IsNullOrEmpty(Netbios);
        public string GetDns() => AllDomains ? "All domains" : Dns;
        public string GetNetbios() => AllDomains ? "All domains" : Netbios;
        public string GetLdap() => LdapPort.HasValue ? "Port " + LdapPort.Value : "Disabled";
        public string GetLdaps() => LdapsPort.HasValue ? "Port " + LdapsPort.Value : "Disabled";
    }
}
