using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using PrineMex.Logging;

namespace Miletra.PassiveScanning.Domain.Parsers;

/// <summary>
/// Opens the ADSI entries and principal contexts 128's Active Directory code reads through (off Windows the stand-in
/// stubs/System.DirectoryServices, over LDAP as LsLdapConnection binds). No user name: the service's own account.
/// </summary>
public partial class LdapConnectionCreator : PrineMex.IBL.ActiveDirectory.ILdapConnectionCreator
{
    /// <summary>The entry at relative (a DN, "rootDSE", …) on server; relative null: server is the entry's path ("LDAP://…") or the server itself.</summary>
    public DirectoryEntry GetDirectoryEntry(LogSection logSection, object server, string domain, object username, object password, string relative, AuthenticationTypes authenticationTypes)
    {
        var host = server?.ToString() ?? string.Empty;
        var path = relative == null
            ? (host.StartsWith("LDAP://", StringComparison.OrdinalIgnoreCase) ? host : "LDAP://" + host)
            : "LDAP://" + (host.Length == 0 ? string.Empty : host + "/") + relative;
        Logger.LogSection(logSection, LogLevel.DEBUG, $"Opening {path} in domain {domain} as {username ?? "the service account"}");
        return string.IsNullOrEmpty(username as string)
            ? new DirectoryEntry(path) { AuthenticationType = authenticationTypes }
            : new DirectoryEntry(path, (string)username, password as string, authenticationTypes);
    }

    public DirectoryEntry GetDirectoryEntry(LogSection logSection, object path, string domain, object username, object password, object relative) =>
        GetDirectoryEntry(logSection, path, domain, username, password, relative as string, AuthenticationTypes.Secure);

    public dynamic GetDirectoryEntry(LogSection logSection, object path, object netbiosName, object username, object password) =>
        GetDirectoryEntry(logSection, path, netbiosName as string, username, password, null, AuthenticationTypes.Secure);

    public PrincipalContext GetPrincipalContext(LogSection logSection, string netbiosDomain) => new(ContextType.Domain, netbiosDomain);

    public PrincipalContext GetPrincipalContext(LogSection logSection, string netbiosDomain, string username, string password) =>
        new(ContextType.Domain, netbiosDomain, username, password);
}
