// Stand-in for a remote Windows computer's WMI service (and its registry provider StdRegProv), for the System.Management stand-in.
// Each computer is a JSON file in the folder named by the environment variable MILETRA_WMI_DIR (else "wmi" beside the program):
//   { "Name": "WIN10PC", "Domain": "WORKGROUP", "IPAddress": ["127.0.0.1"], "Logins": [{"User": "admin", "Password": "pw"}],
//     "Namespaces": { "root\\cimv2": { "Win32_ComputerSystem": [ { "Name": "WIN10PC", ... } ], ... }, "root\\default": {} },
//     "Registry": { "HKEY_LOCAL_MACHINE\\SOFTWARE\\...": { "ValueName": "text" | number | ["multi"] | {"binary": "hex"} } } }
// A scope path \\HOST\namespace reaches the computer whose Name (or its first label) or one of whose IPAddress is HOST; none
// answers as an unreachable RPC server. Credentials given must be one of Logins (the user's domain part is ignored); none given
// is the scanning service's own account, let in when the file's "AllowServiceAccount" is true.
// The local computer (".", a scope without a host) is the file the environment variable MILETRA_WMI_LOCAL names when set (the
// agent scanning its own computer: the process's own account, let in as WMI lets a local connection in); else the computer of
// the folder named as this machine.
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace System.Management;

internal sealed class WmiComputer
{
    public string Name;
    public JsonObject Data;

    public static string Folder =>
        Environment.GetEnvironmentVariable("MILETRA_WMI_DIR") is { Length: > 0 } dir ? dir : Path.Combine(AppContext.BaseDirectory, "wmi");

    public static string LocalFile => Environment.GetEnvironmentVariable("MILETRA_WMI_LOCAL") is { Length: > 0 } file ? file : null;

    public static WmiComputer Find(string host)
    {
        if (host == "." && LocalFile is { } local)
        {
            var data = JsonNode.Parse(File.ReadAllText(local), documentOptions: new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip })!.AsObject();
            return new WmiComputer { Name = (string)data["Name"] ?? "", Data = data };
        }
        if (host == ".") host = Environment.MachineName;
        if (Directory.Exists(Folder))
            foreach (var file in Directory.GetFiles(Folder, "*.json"))
            {
                var data = JsonNode.Parse(File.ReadAllText(file), documentOptions: new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip })!.AsObject();
                var name = (string)data["Name"] ?? "";
                var ips = data["IPAddress"] is JsonArray a ? a.Select(n => (string)n) : [];
                if (host.Equals(name, StringComparison.OrdinalIgnoreCase) || host.Split('.')[0].Equals(name, StringComparison.OrdinalIgnoreCase)
                    || ips.Contains(host))
                    return new WmiComputer { Name = name, Data = data };
            }
        throw new COMException("The RPC server is unavailable. (Exception from HRESULT: 0x800706BA)", unchecked((int)0x800706BA));
    }

    public void CheckLogin(ConnectionOptions options)
    {
        var user = options?.Username;
        if (string.IsNullOrEmpty(user))
        {
            if (Data["AllowServiceAccount"] is JsonValue v && v.GetValue<bool>()) return;
            throw new UnauthorizedAccessException("Access is denied. (Exception from HRESULT: 0x80070005 (E_ACCESSDENIED))");
        }
        var bare = user.Contains('\\') ? user[(user.IndexOf('\\') + 1)..] : user.Split('@')[0];
        var password = options.Password ?? (options.SecurePassword == null ? null : new System.Net.NetworkCredential("", options.SecurePassword).Password);
        if (Data["Logins"] is JsonArray logins && logins.Any(l => bare.Equals((string)l["User"], StringComparison.OrdinalIgnoreCase) && password == (string)l["Password"]))
            return;
        throw new UnauthorizedAccessException("Access is denied. (Exception from HRESULT: 0x80070005 (E_ACCESSDENIED))");
    }

    public JsonObject Namespace(string ns)
    {
        var spaces = Data["Namespaces"] as JsonObject;
        var found = spaces?.FirstOrDefault(p => p.Key.Equals(ns, StringComparison.OrdinalIgnoreCase)).Value as JsonObject;
        return found ?? throw new ManagementException(ManagementStatus.InvalidNamespace, "Invalid namespace ");
    }

    /// <summary>The instances of a class in a namespace (an empty list for a class the namespace has but no instances of).</summary>
    public IEnumerable<JsonObject> Instances(string ns, string className)
    {
        var space = Namespace(ns);
        var cls = space.FirstOrDefault(p => p.Key.Equals(className, StringComparison.OrdinalIgnoreCase));
        if (cls.Key == null) throw new ManagementException(ManagementStatus.InvalidClass, "Invalid class ");
        return (cls.Value as JsonArray ?? []).OfType<JsonObject>();
    }

    public JsonObject RegistryKey(uint hive, string subKey)
    {
        var hiveName = hive switch
        {
            0x80000000 => "HKEY_CLASSES_ROOT", 0x80000001 => "HKEY_CURRENT_USER", 0x80000002 => "HKEY_LOCAL_MACHINE",
            0x80000003 => "HKEY_USERS", 0x80000005 => "HKEY_CURRENT_CONFIG", _ => "?"
        };
        // a doubled separator (MonitorScanner's key + "\\Device Parameters\\") names the same key
        var path = System.Text.RegularExpressions.Regex.Replace(hiveName + "\\" + (subKey ?? ""), @"\\{2,}", "\\").TrimEnd('\\');
        var registry = Data["Registry"] as JsonObject;
        return registry?.FirstOrDefault(p => p.Key.TrimEnd('\\').Equals(path, StringComparison.OrdinalIgnoreCase)).Value as JsonObject
               ?? (registry != null && registry.Any(p => p.Key.StartsWith(path + "\\", StringComparison.OrdinalIgnoreCase)) ? new JsonObject() : null);
    }

    public IEnumerable<string> RegistrySubKeys(uint hive, string subKey)
    {
        var prefix = (RegistryKeyPath(hive, subKey) + "\\").TrimStart('\\');
        var registry = Data["Registry"] as JsonObject;
        return (registry ?? []).Select(p => p.Key.TrimEnd('\\')).Where(k => k.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            .Select(k => k[prefix.Length..].Split('\\')[0]).Distinct(StringComparer.OrdinalIgnoreCase);
    }

    private static string RegistryKeyPath(uint hive, string subKey) =>
        (hive switch { 0x80000000 => "HKEY_CLASSES_ROOT", 0x80000001 => "HKEY_CURRENT_USER", 0x80000002 => "HKEY_LOCAL_MACHINE", 0x80000003 => "HKEY_USERS", _ => "HKEY_CURRENT_CONFIG" }
         + "\\" + (subKey ?? "")).TrimEnd('\\');

    /// <summary>A JSON value as WMI hands it: strings, integers (uint/ulong), booleans, string and number arrays.</summary>
    public static object ToClr(JsonNode node) => node switch
    {
        null => null,
        JsonArray array => array.All(n => n is JsonValue v && v.GetValueKind() == JsonValueKind.Number)
            ? array.Select(n => (object)ToClr(n)).ToArray() is var items && items.All(i => i is uint) ? items.Cast<uint>().ToArray() : items
            : array.Select(n => (string)ToClr(n)?.ToString()).ToArray(),
        JsonValue value => value.GetValueKind() switch
        {
            JsonValueKind.String => value.GetValue<string>(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            JsonValueKind.Number => value.TryGetValue<uint>(out var u) ? u : value.TryGetValue<ulong>(out var ul) ? ul
                : value.TryGetValue<long>(out var l) ? l : (object)value.GetValue<double>(),
            _ => null
        },
        _ => node.ToJsonString()
    };
}
