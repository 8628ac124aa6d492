// Stand-in for the ADSI LDAP provider under DirectoryEntry/DirectorySearcher: ADsPath parsing, the bind (System.DirectoryServices.Protocols),
// typing of attribute values by the server's schema (subschemaSubentry), and LDAP result codes as the COM errors ADSI throws.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.DirectoryServices.Protocols;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace System.DirectoryServices;

/// <summary>"LDAP://server[:port]/DN", "LDAP://server", "LDAP://DN" (no server); "\/" in a DN is a slash.</summary>
internal sealed class AdsPath
{
    public string Server { get; private init; }
    public string Dn { get; private init; }
    public bool IsRootDse => string.Equals(Dn, "rootDSE", StringComparison.OrdinalIgnoreCase);

    public static AdsPath Parse(string path)
    {
        var rest = path ?? string.Empty;
        var scheme = rest.IndexOf("://", StringComparison.Ordinal);
        if (scheme >= 0) rest = rest.Substring(scheme + 3);
        var slash = -1;
        for (var i = 0; i < rest.Length; i++)
        {
            if (rest[i] == '\\') { i++; continue; }
            if (rest[i] == '/') { slash = i; break; }
        }
        string server = slash >= 0 ? rest.Substring(0, slash) : rest, dn = slash >= 0 ? rest.Substring(slash + 1) : string.Empty;
        if (slash < 0 && rest.Contains('=')) (server, dn) = (string.Empty, rest);
        return new AdsPath { Server = server.Length == 0 ? null : server, Dn = dn.Replace(@"\/", "/") };
    }

    public static string Make(string server, string dn) =>
        "LDAP://" + (string.IsNullOrEmpty(server) ? string.Empty : server + (string.IsNullOrEmpty(dn) ? string.Empty : "/")) + (dn ?? string.Empty).Replace("/", @"\/");

    /// <summary>The DN without its first RDN ("" for a one-part DN).</summary>
    public static string ParentDn(string dn)
    {
        for (var i = 0; i < dn.Length; i++)
        {
            if (dn[i] == '\\') { i++; continue; }
            if (dn[i] == ',') return dn.Substring(i + 1).TrimStart();
        }
        return string.Empty;
    }

    public static string FirstRdn(string dn) => dn.Length == 0 ? string.Empty : dn.Substring(0, dn.Length - ParentDn(dn).Length).TrimEnd(' ', ',');
}

internal static class LdapBinding
{
    /// <summary>Binds as ADSI does for the authentication flags: Secure → Negotiate (no user name: the process's Kerberos ticket),
    /// Anonymous → anonymous, else a simple bind; SecureSocketsLayer → LDAPS (636 unless the server names a port).</summary>
    public static LdapConnection Open(string server, string username, string password, AuthenticationTypes authentication)
    {
        var ssl = (authentication & AuthenticationTypes.SecureSocketsLayer) != 0;
        string host = server;
        var port = ssl ? 636 : 389;
        var colon = host?.LastIndexOf(':') ?? -1;
        if (colon > 0 && int.TryParse(host.Substring(colon + 1), out var given)) (host, port) = (host.Substring(0, colon), given);
        var anonymous = (authentication & AuthenticationTypes.Anonymous) != 0 || (string.IsNullOrEmpty(username) && (authentication & AuthenticationTypes.Secure) == 0);
        var connection = new LdapConnection(new LdapDirectoryIdentifier(host, port))
        {
            AuthType = anonymous ? AuthType.Anonymous : (authentication & AuthenticationTypes.Secure) != 0 ? AuthType.Negotiate : AuthType.Basic,
        };
        try
        {
            connection.SessionOptions.ProtocolVersion = 3;
            connection.SessionOptions.ReferralChasing = ReferralChasingOptions.None;
            if (ssl) connection.SessionOptions.SecureSocketLayer = true;
            if (anonymous || string.IsNullOrEmpty(username)) connection.Bind();
            else
            {
                var parts = username.Split('\\', 2);
                connection.Bind(parts.Length == 2 && connection.AuthType != AuthType.Basic ? new NetworkCredential(parts[1], password, parts[0]) : new NetworkCredential(username, password));
            }
            return connection;
        }
        catch (Exception e)
        {
            connection.Dispose();
            throw ToComException(e);
        }
    }

    /// <summary>One entry (base search) with all its attributes, user and operational (AD hands its back-links, memberOf, with them).</summary>
    public static SearchResultEntry Read(LdapConnection connection, string dn)
    {
        try
        {
            var response = (SearchResponse)connection.SendRequest(new SearchRequest(dn, "(objectClass=*)", Protocols.SearchScope.Base, "*", "+"));
            return response.Entries.Count > 0 ? response.Entries[0] : throw new DirectoryServicesCOMException("There is no such object on the server.", unchecked((int)0x80072030), 32, string.Empty, null);
        }
        catch (Exception e) when (e is not COMException)
        {
            throw ToComException(e);
        }
    }

    public static List<SearchResultEntry> Search(LdapConnection connection, string dn, string filter, Protocols.SearchScope scope, string[] attributes, int sizeLimit)
    {
        var request = new SearchRequest(dn, filter, scope, attributes) { SizeLimit = sizeLimit };
        try
        {
            return ((SearchResponse)connection.SendRequest(request)).Entries.Cast<SearchResultEntry>().ToList();
        }
        catch (DirectoryOperationException e) when (e.Response is SearchResponse partial && e.Response.ResultCode == ResultCode.SizeLimitExceeded)
        {
            return partial.Entries.Cast<SearchResultEntry>().ToList();
        }
        catch (Exception e)
        {
            throw ToComException(e);
        }
    }

    /// <summary>The naming context a path without a DN stands for: the root DSE's defaultNamingContext, else its first namingContexts.</summary>
    public static string DefaultNamingContext(LdapConnection connection)
    {
        var root = Read(connection, string.Empty);
        foreach (var name in new[] { "defaultNamingContext", "namingContexts" })
            if (root.Attributes[name] is { Count: > 0 } values) return values[0].ToString();
        return string.Empty;
    }

    /// <summary>LDAP result codes as ADSI reports them: HRESULT_FROM_WIN32 of the Win32 error the code maps to; the LDAP code and the
    /// server's message as the extended error. A server that cannot be reached is a plain COMException ("not operational").</summary>
    public static Exception ToComException(Exception e)
    {
        var (code, serverMessage) = e switch
        {
            LdapException le => (le.ErrorCode, le.ServerErrorMessage),
            DirectoryOperationException de when de.Response != null => ((int)de.Response.ResultCode, de.Response.ErrorMessage),
            _ => (-1, null),
        };
        if (code < 0) return e;
        var win32 = code switch
        {
            32 => 0x2030, // ERROR_DS_NO_SUCH_OBJECT
            49 => 0x52E, // ERROR_LOGON_FAILURE
            50 => 0x5, // ERROR_ACCESS_DENIED
            51 or 52 or 53 => 0x200F, // ERROR_DS_BUSY / UNAVAILABLE / UNWILLING_TO_PERFORM
            81 or 91 => 0x203A, // ERROR_DS_SERVER_DOWN
            85 => 0x203B, // ERROR_DS_TIMEOUT
            87 => 0x203E, // ERROR_DS_FILTER_UNKNOWN
            92 => 0x2040, // ERROR_DS_NOT_SUPPORTED
            _ => 0x2095, // ERROR_DS_GENERIC_ERROR
        };
        var hr = unchecked((int)(0x80070000u | (uint)win32));
        return win32 == 0x203A
            ? new COMException("The server is not operational. " + e.Message, hr)
            : new DirectoryServicesCOMException(e.Message, hr, code, serverMessage ?? string.Empty, e);
    }
}

/// <summary>The server's attribute syntaxes (RFC 4512 attributeTypes of its subschema entry), read once per server, by which values
/// are typed as ADSI types them: Integer → int (long when it does not fit), Large Integer → long, Boolean → bool, times → DateTime
/// (UTC), octet strings, SIDs and security descriptors → byte[], the rest → string.</summary>
internal sealed class LdapSchema
{
    private static readonly ConcurrentDictionary<string, LdapSchema> Schemas = new(StringComparer.OrdinalIgnoreCase);
    private static readonly Regex Names = new(@"\bNAME\s+(?:'([^']+)'|\(\s*((?:'[^']+'\s*)+)\))"), Sup = new(@"\bSUP\s+'?([\w.-]+)"), Syntax = new(@"\bSYNTAX\s+'?([0-9.]+)");
    private readonly Dictionary<string, string> _syntax = new(StringComparer.OrdinalIgnoreCase);

    public static LdapSchema For(string server, LdapConnection connection) => Schemas.GetOrAdd(server ?? string.Empty, _ => Load(connection));

    private static LdapSchema Load(LdapConnection connection)
    {
        var schema = new LdapSchema();
        var root = LdapBinding.Read(connection, string.Empty);
        if (root.Attributes["subschemaSubentry"] is not { Count: > 0 } subschema) return schema;
        var entry = LdapBinding.Search(connection, subschema[0].ToString(), "(objectClass=*)", Protocols.SearchScope.Base, ["attributeTypes"], 0).FirstOrDefault();
        var sups = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (string definition in entry?.Attributes["attributeTypes"]?.GetValues(typeof(string)) ?? [])
        {
            var names = Names.Match(definition);
            if (!names.Success) continue;
            var syntax = Syntax.Match(definition);
            var sup = Sup.Match(definition);
            foreach (var name in (names.Groups[1].Success ? names.Groups[1].Value : names.Groups[2].Value).Split('\'', ' ').Where(n => n.Length > 0))
            {
                if (syntax.Success) schema._syntax[name] = syntax.Groups[1].Value;
                else if (sup.Success) sups[name] = sup.Groups[1].Value;
            }
        }
        foreach (var (name, sup) in sups)
        {
            var parent = sup;
            for (var depth = 0; depth < 10 && !schema._syntax.ContainsKey(parent) && sups.TryGetValue(parent, out var next); depth++) parent = next;
            if (schema._syntax.TryGetValue(parent, out var syntax)) schema._syntax[name] = syntax;
        }
        return schema;
    }

    public object[] Values(DirectoryAttribute attribute)
    {
        _syntax.TryGetValue(attribute.Name, out var syntax);
        var raw = (byte[][])attribute.GetValues(typeof(byte[]));
        return raw.Select(bytes => Convert(syntax, bytes)).ToArray();
    }

    private static object Convert(string syntax, byte[] bytes)
    {
        switch (syntax)
        {
            case "1.3.6.1.4.1.1466.115.121.1.40" or "1.3.6.1.4.1.1466.115.121.1.5" or "1.3.6.1.4.1.1466.115.121.1.8" or "1.3.6.1.4.1.1466.115.121.1.28"
                or "1.2.840.113556.1.4.907" or "1.2.840.113556.1.4.903":
                return bytes;
        }
        var text = Encoding.UTF8.GetString(bytes);
        switch (syntax)
        {
            case "1.3.6.1.4.1.1466.115.121.1.27" when long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number):
                return number is >= int.MinValue and <= int.MaxValue ? (object)(int)number : number;
            case "1.2.840.113556.1.4.906" when long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var large):
                return large;
            case "1.3.6.1.4.1.1466.115.121.1.7":
                return string.Equals(text, "TRUE", StringComparison.OrdinalIgnoreCase);
            case "1.3.6.1.4.1.1466.115.121.1.24" or "1.3.6.1.4.1.1466.115.121.1.53"
                when DateTime.TryParseExact(text.Replace(",", "."), ["yyyyMMddHHmmss.FFFFFFFK", "yyyyMMddHHmmssK", "yyMMddHHmmssK", "yyyyMMddHHmmK"], CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var time):
                return time;
            default:
                return text;
        }
    }
}
