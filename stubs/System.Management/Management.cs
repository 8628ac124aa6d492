// Stand-in for the System.Management types the scanning service calls (WMI client), over the JSON computers of WmiComputer.cs.
using System.Collections;
using System.Globalization;
using System.Text.Json.Nodes;

namespace System.Management;

public enum ImpersonationLevel { Default, Anonymous, Identify, Impersonate, Delegate }
public enum AuthenticationLevel { Default, None, Connect, Call, Packet, PacketIntegrity, PacketPrivacy, Unchanged = -1 }
public enum CimType { None = 0, SInt16 = 2, SInt32 = 3, Real32 = 4, Real64 = 5, String = 8, Boolean = 11, Object = 13, SInt8 = 16, UInt8 = 17, UInt16 = 18, UInt32 = 19, SInt64 = 20, UInt64 = 21, DateTime = 101, Reference = 102, Char16 = 103 }

public enum ManagementStatus
{
    NoError = 0, False = 1, Failed = unchecked((int)0x80041001), NotFound = unchecked((int)0x80041002), AccessDenied = unchecked((int)0x80041003),
    ProviderFailure = unchecked((int)0x80041004), InvalidParameter = unchecked((int)0x80041008), InvalidNamespace = unchecked((int)0x8004100E),
    InvalidClass = unchecked((int)0x80041010), ProviderLoadFailure = unchecked((int)0x80041013), InvalidQuery = unchecked((int)0x80041017),
    ShuttingDown = unchecked((int)0x80041033), NotSupported = unchecked((int)0x8004100C), InvalidMethod = unchecked((int)0x80041055),
}

public class ManagementException : SystemException
{
    public ManagementException(ManagementStatus code, string message) : base(message) { ErrorCode = code; HResult = (int)code; }
    public ManagementException() : this(ManagementStatus.Failed, "Generic failure ") { }
    public ManagementException(string message) : this(ManagementStatus.Failed, message) { }
    public ManagementException(string message, Exception inner) : base(message, inner) { ErrorCode = ManagementStatus.Failed; }
    public ManagementStatus ErrorCode { get; }
    public ManagementBaseObject ErrorInformation => null;
}

public abstract class ManagementOptions { public TimeSpan Timeout { get; set; } = TimeSpan.MaxValue; }
public class ConnectionOptions : ManagementOptions
{
    public string Username { get; set; }
    public string Password { get; set; }
    public System.Security.SecureString SecurePassword { get; set; }
    public string Authority { get; set; }
    public string Locale { get; set; }
    public bool EnablePrivileges { get; set; }
    public ImpersonationLevel Impersonation { get; set; } = ImpersonationLevel.Impersonate;
    public AuthenticationLevel Authentication { get; set; } = AuthenticationLevel.Unchanged;
}
public class EnumerationOptions : ManagementOptions
{
    public bool ReturnImmediately { get; set; } = true;
    public bool Rewindable { get; set; } = true;
    public bool EnumerateDeep { get; set; }
    public bool DirectRead { get; set; }
    public bool EnsureLocatable { get; set; }
    public bool PrototypeOnly { get; set; }
    public bool UseAmendedQualifiers { get; set; }
    public int BlockSize { get; set; } = 1;
}
public class ObjectGetOptions : ManagementOptions { }
public class InvokeMethodOptions : ManagementOptions { }

public class ManagementPath
{
    public ManagementPath() { }
    public ManagementPath(string path) { Path = path ?? ""; }
    public string Path { get; set; } = "";
    public string Server => Path.StartsWith(@"\\") ? Path[2..].Split('\\')[0] : "";
    public string NamespacePath
    {
        get
        {
            var p = Path.StartsWith(@"\\") ? Path[(Path.IndexOf('\\', 2) + 1)..] : Path;
            var colon = p.IndexOf(':');
            return colon >= 0 ? p[..colon] : Path.StartsWith(@"\\") || !p.Contains('.') && p.Contains('\\') ? p : "";
        }
    }
    public string RelativePath { get { var colon = Path.IndexOf(':'); return colon >= 0 ? Path[(colon + 1)..] : NamespacePath == Path ? "" : Path; } }
    public string ClassName => RelativePath.Split('.', '=')[0];
    public override string ToString() => Path;
}

public class ObjectQuery
{
    public ObjectQuery() { }
    public ObjectQuery(string query) { QueryString = query; }
    public string QueryString { get; set; }
    public string QueryLanguage { get; set; } = "WQL";
    public override string ToString() => QueryString;
}
public class SelectQuery : ObjectQuery { public SelectQuery(string query) : base(query) { } }
public class WqlObjectQuery : ObjectQuery { public WqlObjectQuery(string query) : base(query) { } }

public class ManagementScope
{
    internal WmiComputer Computer;
    public ManagementScope() : this(@"root\cimv2") { }
    public ManagementScope(string path) : this(new ManagementPath(path), null) { }
    public ManagementScope(string path, ConnectionOptions options) : this(new ManagementPath(path), options) { }
    public ManagementScope(ManagementPath path, ConnectionOptions options) { Path = path; Options = options ?? new ConnectionOptions(); }
    public ManagementPath Path { get; set; }
    public ConnectionOptions Options { get; set; }
    public bool IsConnected => Computer != null;
    internal string Host => string.IsNullOrEmpty(Path.Server) ? "." : Path.Server;
    internal string Namespace => Path.Path.StartsWith(@"\\") ? Path.NamespacePath : Path.Path;

    /// <summary>Reaches the computer of the path, checks the login and the namespace (as WMI's connect does).</summary>
    public void Connect()
    {
        if (Computer != null) return;
        var computer = WmiComputer.Find(Host);
        if (Host != "." || WmiComputer.LocalFile == null) computer.CheckLogin(Host == "." ? null : Options);
        computer.Namespace(Namespace);
        Computer = computer;
    }
}

public class PropertyData
{
    internal PropertyData(string name, object value) { Name = name; Value = value; }
    public string Name { get; }
    public object Value { get; set; }
    public bool IsArray => Value is Array;
    public CimType Type => Value switch { string => CimType.String, bool => CimType.Boolean, uint => CimType.UInt32, ulong => CimType.UInt64, long => CimType.SInt64, double => CimType.Real64, null => CimType.None, _ => CimType.Object };
    public string Origin => "";
}

public class PropertyDataCollection : ICollection, IEnumerable<PropertyData>
{
    internal readonly List<PropertyData> Items = [];
    public PropertyData this[string name] => Items.FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                                             ?? throw new ManagementException(ManagementStatus.NotFound, "Not found ");
    public int Count => Items.Count;
    public bool IsSynchronized => false;
    public object SyncRoot => this;
    public void CopyTo(Array array, int index) => ((ICollection)Items).CopyTo(array, index);
    public IEnumerator<PropertyData> GetEnumerator() => Items.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    public void Add(string name, object value) => Items.Add(new PropertyData(name, value));
}

public class ManagementBaseObject : IDisposable
{
    internal ManagementBaseObject(string className, IEnumerable<KeyValuePair<string, object>> properties)
    {
        ClassName = className;
        foreach (var p in properties) Properties.Items.Add(new PropertyData(p.Key, p.Value));
    }
    internal readonly string ClassName;
    public PropertyDataCollection Properties { get; } = new();
    public PropertyDataCollection SystemProperties => new() { Items = { new PropertyData("__CLASS", ClassName) } };
    public ManagementPath ClassPath => new(ClassName);
    public object this[string propertyName] { get => GetPropertyValue(propertyName); set => SetPropertyValue(propertyName, value); }
    public object GetPropertyValue(string propertyName) => Properties[propertyName].Value;
    public void SetPropertyValue(string propertyName, object value)
    {
        var existing = Properties.Items.FirstOrDefault(p => p.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase));
        if (existing != null) existing.Value = value; else Properties.Items.Add(new PropertyData(propertyName, value));
    }
    public string GetText(TextFormat format) => string.Join(";", Properties.Select(p => p.Name + "=" + p.Value));
    public virtual void Dispose() { }
    public override string ToString() => ClassName;
}
public enum TextFormat { Mof, CimDtd20, WmiDtd20 }

public class ManagementObject : ManagementBaseObject
{
    public ManagementObject() : base("", []) { }
    public ManagementObject(string path) : this(new ManagementScope(), new ManagementPath(path), null) { }
    public ManagementObject(ManagementScope scope, ManagementPath path, ObjectGetOptions options) : base(path?.ClassName ?? "", [])
    {
        Scope = scope; Path = path; Options = options ?? new ObjectGetOptions();
    }
    internal ManagementObject(ManagementScope scope, string className, IEnumerable<KeyValuePair<string, object>> properties) : base(className, properties) { Scope = scope; Path = new ManagementPath(className); }
    public ManagementScope Scope { get; set; }
    public ManagementPath Path { get; set; }
    public ObjectGetOptions Options { get; set; } = new();

    /// <summary>Loads the instance the path names (Class.Key='value'[,Key2=...]).</summary>
    public void Get()
    {
        Scope.Connect();
        var relative = Path.RelativePath;
        var dot = relative.IndexOf('.');
        var keys = dot < 0 ? [] : relative[(dot + 1)..].Split(',').Select(k => k.Split('=', 2)).Select(k => (k[0].Trim(), k[1].Trim().Trim('\'', '"').Replace(@"\\", @"\"))).ToList();
        var instance = Scope.Computer.Instances(Scope.Namespace, ClassName)
            .FirstOrDefault(i => keys.All(k => string.Equals(Convert.ToString(WmiComputer.ToClr(i.FirstOrDefault(p => p.Key.Equals(k.Item1, StringComparison.OrdinalIgnoreCase)).Value), CultureInfo.InvariantCulture), k.Item2, StringComparison.OrdinalIgnoreCase)))
            ?? throw new ManagementException(ManagementStatus.NotFound, "Not found ");
        Properties.Items.Clear();
        foreach (var p in instance) Properties.Items.Add(new PropertyData(p.Key, WmiComputer.ToClr(p.Value)));
    }

    public ManagementBaseObject GetMethodParameters(string methodName) => new(methodName, []);
    public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
    {
        Scope.Connect();
        return WmiMethods.Invoke(Scope.Computer, ClassName, methodName, inParameters, this);
    }
    public object InvokeMethod(string methodName, object[] args) =>
        InvokeMethod(methodName, (ManagementBaseObject)null, null)["ReturnValue"];
}

public class ManagementClass : ManagementObject
{
    public ManagementClass() { }
    public ManagementClass(string path) : this(new ManagementScope(), new ManagementPath(path), null) { }
    public ManagementClass(ManagementScope scope, ManagementPath path, ObjectGetOptions options) : base(scope, path, options) { }
    public ManagementObjectCollection GetInstances() => new ManagementObjectSearcher(Scope, new ObjectQuery("SELECT * FROM " + ClassName)).Get();
}

public class ManagementObjectCollection : ICollection, IEnumerable<ManagementBaseObject>, IDisposable
{
    internal ManagementObjectCollection(List<ManagementBaseObject> items) { Items = items; }
    internal readonly List<ManagementBaseObject> Items;
    public int Count => Items.Count;
    public bool IsSynchronized => false;
    public object SyncRoot => this;
    public void CopyTo(Array array, int index) => ((ICollection)Items).CopyTo(array, index);
    public IEnumerator<ManagementBaseObject> GetEnumerator() => Items.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    public void Dispose() { }
}

public class ManagementObjectSearcher : IDisposable
{
    public ManagementObjectSearcher() { }
    public ManagementObjectSearcher(string query) : this(new ManagementScope(), new ObjectQuery(query)) { }
    public ManagementObjectSearcher(string scope, string query) : this(new ManagementScope(scope), new ObjectQuery(query)) { }
    public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query) : this(scope, query, null) { }
    public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query, EnumerationOptions options) { Scope = scope; Query = query; Options = options ?? new EnumerationOptions(); }
    public ManagementScope Scope { get; set; }
    public ObjectQuery Query { get; set; }
    public EnumerationOptions Options { get; set; }

    /// <summary>Runs the WQL query on the scope's computer.</summary>
    public ManagementObjectCollection Get()
    {
        Scope.Connect();
        var query = Wql.Parse(Query.QueryString);
        var items = Scope.Computer.Instances(Scope.Namespace, query.ClassName)
            .Select(i => i.ToDictionary(p => p.Key, p => WmiComputer.ToClr(p.Value), StringComparer.OrdinalIgnoreCase))
            .Where(query.Matches)
            .Select(i => (ManagementBaseObject)new ManagementObject(Scope, query.ClassName, query.Columns == null ? i : query.Columns.Select(c => new KeyValuePair<string, object>(c, i.TryGetValue(c, out var v) ? v : null))))
            .ToList();
        return new ManagementObjectCollection(items);
    }
    public void Dispose() { }
}

public static class ManagementDateTimeConverter
{
    /// <summary>A CIM_DATETIME (yyyyMMddHHmmss.ffffff±UUU, the offset in minutes) in local time. Asterisks are a field WMI does not
    /// know (a driver's date "20230515000000.******+***"): no microseconds, no offset (the time is taken as it stands).</summary>
    public static DateTime ToDateTime(string dmtfDate)
    {
        var date = DateTime.ParseExact(dmtfDate[..15] + dmtfDate[15..21].Replace('*', '0'), "yyyyMMddHHmmss.ffffff", CultureInfo.InvariantCulture);
        return dmtfDate[22..].Contains('*') ? date : new DateTimeOffset(date, TimeSpan.FromMinutes(int.Parse(dmtfDate[21..], CultureInfo.InvariantCulture))).LocalDateTime;
    }
    public static string ToDmtfDateTime(DateTime date)
    {
        var offset = TimeZoneInfo.Local.GetUtcOffset(date);
        return date.ToString("yyyyMMddHHmmss.ffffff", CultureInfo.InvariantCulture) + (offset < TimeSpan.Zero ? "-" : "+") + ((int)Math.Abs(offset.TotalMinutes)).ToString("000", CultureInfo.InvariantCulture);
    }
}
