// Stand-in for System.DirectoryServices' DirectoryEntry (an ADSI object) over LDAP (LdapBinding.cs): bound on first use with the
// entry's path, user and authentication flags, as ADSI binds; Properties hold all the object's attributes, typed by the server's schema.
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices.Protocols;
using System.Linq;
using System.Runtime.InteropServices;

namespace System.DirectoryServices;

[Flags]
public enum AuthenticationTypes
{
    None = 0, Secure = 1, Encryption = 2, SecureSocketsLayer = 2, ReadonlyServer = 4, Anonymous = 16, FastBind = 32, Signing = 64, Sealing = 128,
    Delegation = 256, ServerBind = 512,
}

public class DirectoryServicesCOMException : COMException
{
    public DirectoryServicesCOMException(string message, int errorCode, int extendedError, string extendedErrorMessage, Exception inner) : base(message, inner)
    {
        HResult = errorCode;
        ExtendedError = extendedError;
        ExtendedErrorMessage = extendedErrorMessage;
    }

    public int ExtendedError { get; }
    public string ExtendedErrorMessage { get; }
}

public class DirectoryEntry : IDisposable
{
    private string _path;
    private AdsPath _parsed;
    private LdapConnection _connection;
    private string _connectionServer;
    private string _dn;
    private PropertyCollection _properties;

    public DirectoryEntry(string path) : this(path, null, null, AuthenticationTypes.Secure) { }

    public DirectoryEntry(string path, string username, string password, AuthenticationTypes authenticationType)
    {
        Path = path;
        Username = username;
        Password = password;
        AuthenticationType = authenticationType;
    }

    internal string Username { get; }
    internal string Password { get; }
    public AuthenticationTypes AuthenticationType { get; set; }

    /// <summary>Setting another path drops the property cache; the bind is kept while the server stays the same.</summary>
    public string Path
    {
        get => _path;
        set
        {
            _path = value ?? string.Empty;
            _parsed = AdsPath.Parse(_path);
            _properties = null;
            _dn = null;
            if (_connection != null && !string.Equals(_connectionServer, _parsed.Server, StringComparison.OrdinalIgnoreCase)) CloseConnection();
        }
    }

    /// <summary>The object's relative name ("CN=aduser"), from its path.</summary>
    public string Name => AdsPath.FirstRdn(_parsed.Dn);

    public DirectoryEntry Parent => new(AdsPath.Make(_parsed.Server, AdsPath.ParentDn(Dn)), Username, Password, AuthenticationType);

    public Guid Guid => Properties["objectGUID"].Value is byte[] { Length: 16 } bytes ? new Guid(bytes) : Guid.Empty;

    public PropertyCollection Properties
    {
        get
        {
            if (_properties == null)
            {
                var entry = LdapBinding.Read(Connection, _parsed.IsRootDse ? string.Empty : Dn);
                var schema = LdapSchema.For(_parsed.Server, Connection);
                _properties = new PropertyCollection(entry.Attributes.Values.Cast<DirectoryAttribute>().Select(a => (a.Name, schema.Values(a))));
            }
            return _properties;
        }
    }

    /// <summary>The object's access rules (see ActiveDirectorySecurity.cs); reading them binds the object as ADSI does.</summary>
    public ActiveDirectorySecurity ObjectSecurity
    {
        get
        {
            _ = Properties;
            return new ActiveDirectorySecurity();
        }
    }

    internal LdapConnection Connection
    {
        get
        {
            if (_connection == null)
            {
                _connection = LdapBinding.Open(_parsed.Server, Username, Password, AuthenticationType);
                _connectionServer = _parsed.Server;
            }
            return _connection;
        }
    }

    internal string Server => _parsed.Server;

    /// <summary>The object's DN; a path without one stands for the server's default naming context.</summary>
    internal string Dn => _dn ??= _parsed.Dn.Length > 0 || _parsed.IsRootDse ? (_parsed.IsRootDse ? string.Empty : _parsed.Dn) : LdapBinding.DefaultNamingContext(Connection);

    private void CloseConnection()
    {
        _connection?.Dispose();
        _connection = null;
    }

    public void Dispose() => CloseConnection();
}

/// <summary>The attributes of an entry by name (any case).</summary>
public class PropertyCollection
{
    private readonly Dictionary<string, PropertyValueCollection> _values = new(StringComparer.OrdinalIgnoreCase);

    internal PropertyCollection(IEnumerable<(string Name, object[] Values)> attributes)
    {
        foreach (var (name, values) in attributes) _values[name] = new PropertyValueCollection(values);
    }

    public bool Contains(string propertyName) => _values.TryGetValue(propertyName, out var values) && values.Count > 0;

    /// <summary>An attribute the entry does not hold is an empty collection.</summary>
    public PropertyValueCollection this[string propertyName] => _values.TryGetValue(propertyName, out var values) ? values : new PropertyValueCollection([]);
}

public class PropertyValueCollection : IEnumerable
{
    private readonly object[] _values;

    internal PropertyValueCollection(object[] values) => _values = values;

    public int Count => _values.Length;
    public object this[int index] => _values[index];

    /// <summary>null without a value, the value itself when there is one, else all of them (object[]).</summary>
    public object Value => _values.Length switch { 0 => null, 1 => _values[0], _ => _values.ToArray() };

    public IEnumerator GetEnumerator() => _values.GetEnumerator();
}
