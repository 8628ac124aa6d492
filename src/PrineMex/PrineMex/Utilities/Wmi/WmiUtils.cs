using System.Management;
using System.Text.RegularExpressions;

namespace PrineMex.Utilities.Wmi;

/// <summary>WMI helpers of the Windows scan: result dictionaries, scopes beside the asset's, references and the registry provider.</summary>
public static partial class WmiUtils
{
    /// <summary>The class of a Win32_GroupUser reference (\\HOST\root\cimv2:Win32_UserAccount.Domain="D",Name="N") without "Win32_".</summary>
    public static object GetAccountType(string reference) => Regex.Match(reference ?? "", @":(?:Win32_)?(\w+)\.").Groups[1].Value;

    public static object GetDomainName(string reference) => KeyValue(reference, "Domain");

    public static object GetGroupName(string reference) => KeyValue(reference, "Name");

    public static object GetUsername(string reference) => KeyValue(reference, "Name");

    private static string KeyValue(string reference, string key) =>
        Regex.Match(reference ?? "", key + @"=""((?:[^""\\]|\\.)*)""", RegexOptions.IgnoreCase).Groups[1].Value.Replace("\\\\", "\\");

    /// <summary>Each object of the query on the scope as a dictionary of its properties, read in one forward-only pass.</summary>
    public static List<WmiResultDictionary> GetForwardOnlyObjectCollection(string query, object omsWMI) =>
        GetForwardOnlyObjectCollection(query, omsWMI, PrineMex.Interfaces.ScanUtils.GetWmiQueryTimeoutFromSettingsOrDefaultTo3Minutes().TotalSeconds);

    public static List<WmiResultDictionary> GetForwardOnlyObjectCollection(string query, object omsWMI, double queryTimeOut)
    {
        var options = new EnumerationOptions { ReturnImmediately = true, Rewindable = false, Timeout = TimeSpan.FromSeconds(queryTimeOut) };
        using var searcher = new ManagementObjectSearcher((ManagementScope)omsWMI, new ObjectQuery(query), options);
        using var results = searcher.Get();
        return results.Cast<ManagementBaseObject>()
            .Select(mo => { using (mo) return new WmiResultDictionary(mo.Properties.Cast<PropertyData>().ToDictionary(p => p.Name, p => p.Value)); })
            .ToList();
    }

    public static ManagementObjectCollection GetForwardOnlyObjectCollectionLegacy(string query, ManagementScope connection)
    {
        using var searcher = new ManagementObjectSearcher(connection, new ObjectQuery(query), new EnumerationOptions { ReturnImmediately = true, Rewindable = false });
        return searcher.Get();
    }

    /// <summary>The sub keys of a key, through the registry provider of the asset's computer.</summary>
    public static IEnumerable<dynamic> GetRegistryKeysWithWmi(string key, object omsWMI, object options, object hive, bool packetPrivacy)
    {
        using var result = InvokeRegistry("EnumKey", key, null, omsWMI, options, hive, packetPrivacy);
        return Convert.ToUInt32(result["ReturnValue"]) == 0 && result["sNames"] is string[] names ? names : [];
    }

    /// <summary>The value names of a key, through the registry provider of the asset's computer.</summary>
    public static string[] GetRegistryValueNamesWithWmi(string key, object omsWMI, object options, object hive)
    {
        using var result = InvokeRegistry("EnumValues", key, null, omsWMI, options, hive, false);
        return Convert.ToUInt32(result["ReturnValue"]) == 0 && result["sNames"] is string[] names ? names : [];
    }

    /// <summary>A string value (or, when that is not its type, a QWORD or DWORD value) of a key; null when there is none.</summary>
    public static string GetRegistryValueWithWmi(string key, string valueName, object omsWMI, object options, object hive, bool isString)
    {
        foreach (var (method, field) in isString ? new[] { ("GetStringValue", "sValue") } : [("GetQWORDValue", "uValue"), ("GetDWORDValue", "uValue")])
        {
            using var result = InvokeRegistry(method, key, valueName, omsWMI, options, hive, false);
            if (Convert.ToUInt32(result["ReturnValue"]) == 0) return result[field]?.ToString();
        }
        return null;
    }

    private static ManagementBaseObject InvokeRegistry(string method, string key, string valueName, object omsWMI, object options, object hive, bool packetPrivacy)
    {
        var scope = GetScope(@"root\default", omsWMI, options, packetPrivacy, true);
        using var registry = new ManagementClass(scope, new ManagementPath("StdRegProv"), null);
        using var input = registry.GetMethodParameters(method);
        input["hDefKey"] = Convert.ToUInt32(hive);
        input["sSubKeyName"] = key;
        if (valueName != null) input["sValueName"] = valueName;
        return registry.InvokeMethod(method, input, PrineMex.Interfaces.ScanUtils.DefaultInvokeOptions());
    }

    /// <summary>Another namespace of the computer the asset's scope reached, with its options; connected when asked.</summary>
    public static ManagementScope GetScope(string customScope, object omsWMI, object options, bool packetPrivacy, bool connect)
    {
        var server = (omsWMI as ManagementScope)?.Path.Server;
        var connection = options as ConnectionOptions ?? new ConnectionOptions();
        if (packetPrivacy) connection.Authentication = AuthenticationLevel.PacketPrivacy;
        var scope = new ManagementScope(string.IsNullOrEmpty(server) ? customScope : $@"\\{server}\{customScope}", connection);
        if (connect) scope.Connect();
        return scope;
    }

    // a CIM_DATETIME (yyyyMMddHHmmss.ffffff and the offset from UTC in minutes, "20231201123456.000000+060") in local time,
    // as ManagementDateTimeConverter.ToDateTime gives it; null for none
    public static DateTime? WmiDateToDate(string arg0) => arg0 == null ? null : ManagementDateTimeConverter.ToDateTime(arg0);
}
