namespace LS.Enums
{
    /// <summary>The last test of an LDAP(S) configuration on a scanning server (tsysLdapConfigurationServers.LdapStatus/LdapsStatus).</summary>
    public enum LdapConfigurationStatus { Pending = 0, Ok = 1, Error = 2 }
}
