using System;
using System.Collections.Generic;
using System.DirectoryServices.Protocols;
using System.Net;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.ActiveDirectory;

/// <summary>
/// An LDAP connection to a domain controller (System.DirectoryServices.Protocols), written from its callers. A credential is bound
/// with the caller's auth type, or (Anonymous: none asked for) with Negotiate and then NTLM, the order of 216's LdapConnectionFactory.
/// With no credential, or none that binds, it binds as the service's own account (Negotiate without an explicit credential), as a
/// directory path opened without a user name does. Connection stays null when nothing binds.
/// </summary>
public partial class LsLdapConnection : IDisposable
{
    public LdapConnection Connection { get; set; }

    /// <summary>Tries the credentials in turn: the failed ones go to errorsList, the bound (else last tried) one to networkCredential and its
    /// name to message; errorText gets the last bind error when nothing binds.</summary>
    public LsLdapConnection(ILdapConnectionCreator ldapConnectionCreator, global::PrineMex.Utilities.BaseClasses.Domain domain, string netbios, string server, IEnumerable<ICredential> credentials, List<ICredential> errorsList, IScanConfig scanConfig, LogSection logSection, ScanningErrorType errorType, ref string errorText, ref NetworkCredential networkCredential, ref string message, bool secure, AuthType authType = AuthType.Anonymous)
    {
        Exception lastError = null;
        foreach (var credential in credentials ?? [])
        {
            var candidate = ToNetworkCredential(credential.Username, MyStrings.SecureStringToString(credential.Password));
            networkCredential = candidate;
            AuthType? used = authType;
            if ((Connection = Bind(server, candidate, secure, ref used, ref lastError, logSection)) != null)
            {
                message = credential.DisplayName;
                return;
            }
            errorsList?.Add(credential);
        }
        AuthType? own = AuthType.Negotiate;
        Connection = Bind(server, null, secure, ref own, ref lastError, logSection);
        if (Connection == null && lastError != null) errorText = lastError.Message;
    }

    /// <summary>Binds one credential (null: the domain's user, else the service's own account); the auth type that bound is handed back.</summary>
    public LsLdapConnection(ILdapConnectionCreator ldapConnectionCreator, global::PrineMex.Utilities.BaseClasses.Domain domain, string server, NetworkCredential credential, string credentialDisplayName, LogSection logSection, ref Exception connectionException, ref AuthType? authType, AuthType preferred)
    {
        if (credential == null && !string.IsNullOrEmpty(domain?.Username))
            credential = ToNetworkCredential(domain.Username, MyStrings.SecureStringToString(domain.Password));
        if (string.IsNullOrEmpty(credential?.UserName)) credential = null;
        Connection = Bind(server, credential, false, ref authType, ref connectionException, logSection);
        Logger.LogSection(logSection, LogLevel.DEBUG, $"LDAP connection to {server} as {(credential == null ? "the service account" : credentialDisplayName)}: {(Connection == null ? "failed" : authType.ToString())}");
    }

    internal static NetworkCredential ToNetworkCredential(string username, string password)
    {
        var parts = (username ?? string.Empty).Split('\\', 2);
        return parts.Length == 2 ? new NetworkCredential(parts[1], password, parts[0]) : new NetworkCredential(parts[0], password);
    }

    /// <summary>server is "host" or "host:port" (389, or 636 when secure).</summary>
    private static LdapConnection Bind(string server, NetworkCredential credential, bool secure, ref AuthType? authType, ref Exception error, LogSection logSection)
    {
        var port = secure ? 636 : 389;
        var host = server ?? string.Empty;
        var colon = host.LastIndexOf(':');
        if (colon > 0 && int.TryParse(host.Substring(colon + 1), out var givenPort))
        {
            port = givenPort;
            host = host.Substring(0, colon);
        }

        AuthType[] authTypes = authType is null or AuthType.Anonymous ? [AuthType.Negotiate, AuthType.Ntlm] : [authType.Value];
        foreach (var type in authTypes)
        {
            var connection = new LdapConnection(new LdapDirectoryIdentifier(host, port)) { AuthType = type };
            try
            {
                connection.SessionOptions.ProtocolVersion = 3;
                connection.SessionOptions.SecureSocketLayer = secure;
                if (credential == null) connection.Bind(); else connection.Bind(credential);
                authType = type;
                return connection;
            }
            catch (Exception e)
            {
                connection.Dispose();
                error = e;
                Logger.LogSection(logSection, LogLevel.DEBUG, $"LDAP bind to {host}:{port} with {type} as {credential?.UserName ?? "the service account"} failed: {e.Message}");
            }
        }
        return null;
    }

    public void Dispose()
    {
        Connection?.Dispose();
        Connection = null;
    }
}
