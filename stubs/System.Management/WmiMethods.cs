// Stand-in for the WMI methods the scanning service invokes: the registry provider StdRegProv (read-only: Get*Value, EnumKey,
// EnumValues) over the computer's "Registry" section. A value is a JSON string (REG_SZ), number (REG_DWORD, above 32 bits
// REG_QWORD), string array (REG_MULTI_SZ) or {"expand": "..."} / {"binary": "hex"}. Win32_LogicalShareSecuritySetting's
// GetSecurityDescriptor returns the instance's "Descriptor" ({"DACL": [{"AccessMask": n, "AceType": n, "Trustee": {"Domain": .., "Name": ..}}]})
// as embedded objects. Other methods are not served.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace System.Management;

internal static class WmiMethods
{
    private const uint NotFound = 2, TypeMismatch = 0x80041005;

    public static ManagementBaseObject Invoke(WmiComputer computer, string className, string method, ManagementBaseObject input, ManagementBaseObject target = null)
    {
        if (className.Equals("Win32_LogicalShareSecuritySetting", StringComparison.OrdinalIgnoreCase) && method == "GetSecurityDescriptor" && Value(target, "Descriptor") is string descriptor)
            return new ManagementBaseObject("__PARAMETERS", new Dictionary<string, object> { ["ReturnValue"] = 0u, ["Descriptor"] = Embedded(JsonNode.Parse(descriptor)) });
        if (!className.Equals("StdRegProv", StringComparison.OrdinalIgnoreCase))
            throw new ManagementException(ManagementStatus.InvalidMethod, "Invalid method ");
        var hive = input == null ? 0x80000002u : Convert.ToUInt32(Value(input, "hDefKey") ?? 0x80000002u);
        var subKey = (string)Value(input, "sSubKeyName");
        var valueName = (string)Value(input, "sValueName") ?? "";
        var key = computer.RegistryKey(hive, subKey);
        var result = new Dictionary<string, object>();
        uint rc = 0;
        if (key == null) rc = NotFound;
        else
            switch (method)
            {
                case "EnumKey":
                    result["sNames"] = computer.RegistrySubKeys(hive, subKey).ToArray();
                    break;
                case "EnumValues":
                    result["sNames"] = key.Select(p => p.Key).ToArray();
                    result["Types"] = key.Select(p => Kind(p.Value)).ToArray();
                    break;
                default:
                    var entry = key.FirstOrDefault(p => p.Key.Equals(valueName, StringComparison.OrdinalIgnoreCase));
                    var wanted = method switch
                    {
                        "GetStringValue" => 1, "GetExpandedStringValue" => 2, "GetBinaryValue" => 3, "GetDWORDValue" => 4,
                        "GetMultiStringValue" => 7, "GetQWORDValue" => 11,
                        _ => throw new ManagementException(ManagementStatus.InvalidMethod, "Invalid method ")
                    };
                    if (entry.Key == null) rc = 1;
                    else if (Kind(entry.Value) != wanted && !(wanted == 11 && Kind(entry.Value) == 4)) rc = TypeMismatch;
                    else
                    {
                        var name = wanted is 1 or 2 or 7 ? "sValue" : "uValue";
                        result[name] = wanted switch
                        {
                            1 => (string)entry.Value,
                            2 => (string)entry.Value["expand"],
                            3 => Convert.FromHexString((string)entry.Value["binary"]),
                            4 => entry.Value.GetValue<uint>(),
                            7 => entry.Value.AsArray().Select(n => (string)n).ToArray(),
                            _ => entry.Value is JsonObject o ? o["qword"].GetValue<ulong>() : entry.Value.GetValue<ulong>()
                        };
                    }
                    break;
            }
        result["ReturnValue"] = rc;
        return new ManagementBaseObject("__PARAMETERS", result);
    }

    private static object Embedded(JsonNode node) => node switch
    {
        JsonObject o => new ManagementBaseObject("", o.Select(p => new KeyValuePair<string, object>(p.Key, Embedded(p.Value)))),
        JsonArray a when a.Count > 0 && a.All(n => n is JsonObject) => a.Select(n => (ManagementBaseObject)Embedded(n)).ToArray(),
        _ => WmiComputer.ToClr(node)
    };

    private static object Value(ManagementBaseObject o, string name) =>
        o?.Properties.Items.FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase))?.Value;

    private static int Kind(JsonNode node) => node switch
    {
        JsonArray => 7,
        JsonObject o when o.ContainsKey("expand") => 2,
        JsonObject o when o.ContainsKey("binary") => 3,
        JsonObject => 11,
        JsonValue v when v.GetValueKind() == JsonValueKind.Number => v.TryGetValue<uint>(out _) ? 4 : 11,
        _ => 1
    };
}
