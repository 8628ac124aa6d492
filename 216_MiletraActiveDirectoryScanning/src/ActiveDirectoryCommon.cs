/*
 * Turns raw LDAP search entries into typed values (GUID, SID string, name components, UTC
 * timestamps) and opens LDAP or LDAPS connections through an injected factory. Every attribute
 * read goes through the extension helpers with the shared logger, and a missing or unparseable
 * value comes back as null.
 */
using System.Diagnostics.CodeAnalysis;
using System.DirectoryServices.Protocols;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Miletra.ActiveDirectoryScanning.Enums;
using Miletra.ActiveDirectoryScanning.ExtensionMethods;
using Miletra.ActiveDirectoryScanning.Interfaces;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Common.Tools;
using Miletra.Discovery.Model.Scan;
using Microsoft.Extensions.Logging;

namespace Miletra.ActiveDirectoryScanning;

public class ActiveDirectoryCommon : IActiveDirectoryCommon
{
    private readonly ILdapConnectionFactory _ldapConnectionFactory;
    private readonly ILogger<ActiveDirectoryCommon> _logger;

    public ActiveDirectoryCommon(ILdapConnectionFactory ldapConnectionFactory, ILogger<ActiveDirectoryCommon> logger)
    {
        _ldapConnectionFactory = ldapConnectionFactory;
        _logger = logger;
    }

    /// <inheritdoc />
    public Guid? GetObjectGuid(SearchResultEntry searchResultEntry)
    {
        var arr = searchResultEntry.GetByteArrayAttribute(ActiveDirectoryObjectAttribute.ObjectGuid.GetDescription(),
            _logger);

        // A missing or zero-length attribute gives null, while a non-empty array is passed to the
        // Guid constructor as is.
        return arr is not null && arr.Length != 0 ? new Guid(arr) : null;
    }

    /// <inheritdoc />
    public string? GetObjectSsid(SearchResultEntry searchResultEntry)
    {
        // SecurityIdentifier is only supported on Windows, so every other platform gets null
        // without the attribute being read.
        return !RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
            ? null
            : new SecurityIdentifier(
                    searchResultEntry.GetByteArrayAttribute(ActiveDirectoryObjectAttribute.ObjectSid.GetDescription(),
                        _logger) ??
                    Array.Empty<byte>(), 0)
                .ToString();
    }

    /// <inheritdoc />
    public string? GetCn(string? distinguishedName)
    {
        // The match is on "CN=" appearing anywhere in a comma-split part, and the whole part is
        // returned with its prefix, e.g. "CN=Bob,OU=Sales,DC=corp" gives "CN=Bob".
        return distinguishedName?.Split(',').FirstOrDefault(x => x.Contains("CN=", StringComparison.InvariantCultureIgnoreCase));
    }

    /// <inheritdoc />
    public string? GetOu(string? distinguishedName)
    {
        // Only the first OU part is returned, which is the one nearest the object, e.g.
        // "CN=Bob,OU=Team,OU=Sales" gives "OU=Team".
        return distinguishedName?.Split(',')
            .FirstOrDefault(x => x.Contains("OU=", StringComparison.InvariantCultureIgnoreCase));
    }

    /// <inheritdoc />
    public DateTime? GetGeneralizedDateTimeAttribute(SearchResultEntry searchResultEntry,
        ActiveDirectoryObjectAttribute attribute)
    {
        // The format expects fourteen digits, one fractional digit and a literal trailing Z.
        var date = ParsingTools.TryParseDateTimeExact(
            searchResultEntry.GetStringAttribute(attribute.GetDescription(), _logger), "yyyyMMddHHmmss.f'Z'");

        if (!date.HasValue) return default;

        // The trailing Z marks the value as UTC, so the kind is set rather than left unspecified.
        return date.Value.SetKind(DateTimeKind.Utc);
    }

    /// <inheritdoc />
    public LdapConnection GetActiveDirectoryConnection(LdapType ldapType, int? port, NetworkCredential? credential,
        string domainDns)
    {
        _logger.LogDebug("Creating LDAP connection.");

        LdapConnection connection;

        // Without a port, the factory's parameterless overload supplies its own default.
        if (ldapType == LdapType.Ldaps)
            connection = port.HasValue
                ? _ldapConnectionFactory.CreateLdapsConnection(credential, domainDns, port.Value)
                : _ldapConnectionFactory.CreateLdapsConnection(credential, domainDns);
        else
            connection = port.HasValue
                ? _ldapConnectionFactory.CreateLdapConnection(credential, domainDns, port.Value)
                : _ldapConnectionFactory.CreateLdapConnection(credential, domainDns);

        return connection;
    }
}
