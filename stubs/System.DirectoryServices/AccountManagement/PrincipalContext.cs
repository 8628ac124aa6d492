// Stand-in for System.DirectoryServices.AccountManagement's PrincipalContext (a bound connection to a domain): the domain name is the
// host bound over LDAP (as DirectoryEntry binds: Negotiate, the process's Kerberos ticket without a user name); no server: the
// "server could not be contacted" error the framework throws.
using System.DirectoryServices.Protocols;

namespace System.DirectoryServices.AccountManagement;

public enum ContextType { Machine = 0, Domain = 1, ApplicationDirectory = 2 }

public class PrincipalServerDownException : Exception
{
    public PrincipalServerDownException(string message, Exception inner) : base(message, inner) { }
}

public class PrincipalContext : IDisposable
{
    private readonly LdapConnection _connection;

    public PrincipalContext(ContextType contextType, string name) : this(contextType, name, null, null) { }

    public PrincipalContext(ContextType contextType, string name, string userName, string password)
    {
        Name = name;
        try
        {
            _connection = LdapBinding.Open(name, userName, password, AuthenticationTypes.Secure);
        }
        catch (Exception e) when (e is Runtime.InteropServices.COMException && e is not DirectoryServicesCOMException { ExtendedError: 49 })
        {
            throw new PrincipalServerDownException("The server could not be contacted.", e);
        }
    }

    public string Name { get; }

    public void Dispose() => _connection?.Dispose();
}
