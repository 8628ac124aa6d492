/*
 * Opens and authenticates LDAP or LDAPS connections to a domain. Both public methods build a
 * connection for the host and port and pass it to ConnectToLDAP. That method sets protocol version
 * 3 and a three-minute timeout, binds with the credential, and proves the bind with a base-scope
 * search sent through IActiveDirectoryCommunication. Negotiate is tried before NTLM, and the first
 * type whose bind and search both succeed returns the connection. If neither succeeds, or the
 * credential lacks a user name or password, the result is null.
 */
using Miletra.ActiveDirectoryScanning.Interfaces;
using Microsoft.Extensions.Logging;
using System.DirectoryServices.Protocols;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Miletra.ActiveDirectoryScanning;

public class LdapConnectionFactory : ILdapConnectionFactory
{
    private readonly ILogger<LdapConnectionFactory> _logger;
    private readonly IActiveDirectoryCommunication _activeDirectoryCommunication;
    /// <summary>
    /// Authentication types are tried in this order, and the loop stops at the first one that
    /// works.
    /// </summary>
    private readonly AuthType[] _authTypes =
    [
        AuthType.Negotiate,
        AuthType.Ntlm
    ];

    public LdapConnectionFactory(ILogger<LdapConnectionFactory> logger, IActiveDirectoryCommunication activeDirectoryCommunication)
    {
        _logger = logger;
        _activeDirectoryCommunication = activeDirectoryCommunication;
    }

    public LdapConnection CreateLdapConnection(NetworkCredential credential, string domain, int port = 389)
    {
        var connection = new LdapConnection(new LdapDirectoryIdentifier(domain, port));
        return ConnectToLDAP(connection, credential, domain, port);
    }

    public LdapConnection? CreateLdapsConnection(NetworkCredential credential, string domain, int port = 636)
    {
        var connection = new LdapConnection(new LdapDirectoryIdentifier(domain, port));
        connection.SessionOptions.SecureSocketLayer = true;
        // The server certificate is accepted only when X509Certificate2.Verify succeeds for it;
        // the connection argument is ignored.
        connection.SessionOptions.VerifyServerCertificate = (_, certificate) =>
        {
            var cert = new X509Certificate2(certificate);
            return cert.Verify();
        };
        return ConnectToLDAP(connection, credential, domain, port);
    }

    private LdapConnection? ConnectToLDAP(LdapConnection connection, NetworkCredential credential, string domain, int port)
    {
        var connected = false;
        connection.SessionOptions.ProtocolVersion = 3;
        // Auto-reconnect is a Windows LDAP option; libldap rejects it, which would end the connect before any bind.
        if (OperatingSystem.IsWindows())
            connection.SessionOptions.AutoReconnect = true;
        connection.Timeout = TimeSpan.FromMinutes(3);

        if (!string.IsNullOrEmpty(credential.UserName) && !string.IsNullOrEmpty(credential.Password))
        {
            foreach (var authType in _authTypes)
            {
                try
                {
                    connection.AuthType = authType;
                    connection.Bind(credential);
                    // A bind alone does not count as success; this search must also complete,
                    // otherwise the exception is logged and the next authentication type is tried.
                    _activeDirectoryCommunication.SendSearchRequest(connection, null, null, SearchScope.Base, 500, []);
                    connected = true;
                }
                catch (Exception ex)
                {
                    _logger.LogWarning(ex, "Could not connect to active directory using authentication type {authType}. Domain: {domain}, Port: {port}", authType, domain, port);
                    continue;
                }
                break;
            }
        }

        if (!connected)
        {
            return null;
        }

        return connection;
    }
}
