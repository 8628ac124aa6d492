/*
 * Declares creation of plain and TLS LDAP connections, defaulting to the standard ports: 389 for
 * LDAP and 636 for LDAPS.
 */
using System.DirectoryServices.Protocols;
using System.Net;

namespace Miletra.ActiveDirectoryScanning.Interfaces;

public interface ILdapConnectionFactory
{
    LdapConnection CreateLdapConnection(NetworkCredential credential, string domain, int port = 389);

    LdapConnection CreateLdapsConnection(NetworkCredential credential, string domain, int port = 636);
}
