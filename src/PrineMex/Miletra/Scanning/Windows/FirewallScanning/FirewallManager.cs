using System.Data;
using Miletra.IScanning.Windows.FirewallScanning;
using Miletra.Scanning.Helper;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities;
using PrineMex.Utilities.Wmi;

namespace Miletra.Scanning.Windows.FirewallScanning;

/// <summary>
/// The Windows firewall's rules as the computer's registry keeps them: one string value per rule under FirewallRules, named by the
/// rule's key ("v2.30|Action=Allow|Active=TRUE|Dir=In|Protocol=6|LPort=80|App=…|Name=@FirewallAPI.dll,-28502|"), read through the
/// registry provider of the asset's WMI connection (a computer the service scans, or the agent's own). Texts given as "@file,-id"
/// are taken from the MUI cache when it knows them.
/// </summary>
public class FirewallManager : IFirewallManager
{
    private const string RulesKey = @"SYSTEM\CurrentControlSet\Services\SharedAccess\Parameters\FirewallPolicy\FirewallRules";

    // the rule's fields and the tblFirewallRule columns they go to (a field given more than once, as Profile or LPort, comma-joined)
    private static readonly Dictionary<string, string> Fields = new(StringComparer.OrdinalIgnoreCase)
    {
        ["Name"] = "Name", ["Desc"] = "Description", ["EmbedCtxt"] = "RuleGroup", ["Action"] = "Action", ["Active"] = "Active",
        ["Dir"] = "Direction", ["Protocol"] = "Protocol", ["Profile"] = "Profiles", ["LPort"] = "LocalPorts", ["LPort2_10"] = "LocalPorts",
        ["RPort"] = "RemotePorts", ["RPort2_10"] = "RemotePorts", ["LA4"] = "LocalAddresses", ["LA6"] = "LocalAddresses",
        ["RA4"] = "RemoteAddresses", ["RA6"] = "RemoteAddresses", ["App"] = "Application", ["Svc"] = "Service",
    };

    private readonly IMuiCacheManager _muiCacheManager;

    public FirewallManager(IMuiCacheManager muiCacheManager) => _muiCacheManager = muiCacheManager;

    /// <summary>One row per rule of the asset's computer in rstNewScan (a table without columns, as the agent's, gets the rule's
    /// columns).</summary>
    public void GetFirewallRules(object myScanningAsset, DataTable rstNewScan)
    {
        var asset = (IScanningAsset)myScanningAsset;
        if (rstNewScan.Columns.Count == 0)
            foreach (var column in Fields.Values.Prepend("KeyName").Distinct())
                rstNewScan.Columns.Add(column, column == "Active" ? typeof(bool) : typeof(string));
        var wmi = asset.WmiInfo.OmsWMI;
        var options = asset.WmiInfo.Options;
        foreach (var keyName in WmiUtils.GetRegistryValueNamesWithWmi(RulesKey, wmi, options, RegHive.HKEY_LOCAL_MACHINE))
        {
            var rule = WmiUtils.GetRegistryValueWithWmi(RulesKey, keyName, wmi, options, RegHive.HKEY_LOCAL_MACHINE, true);
            if (string.IsNullOrEmpty(rule))
                continue;
            var values = rule.Split('|', StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(field => field.Split('=', 2)).Where(field => field.Length == 2)
                .Where(field => Fields.ContainsKey(field[0])).GroupBy(field => Fields[field[0]], field => field[1])
                .ToDictionary(column => column.Key, column => string.Join(",", column));
            var row = rstNewScan.NewRow();
            if (rstNewScan.Columns.Contains("AssetID"))
                row["AssetID"] = asset.AssetID;
            row["KeyName"] = keyName;
            foreach (var (column, value) in values)
            {
                if (!rstNewScan.Columns.Contains(column))
                    continue;
                if (column == "Active")
                    row[column] = value.Equals("TRUE", StringComparison.OrdinalIgnoreCase);
                else
                    row[column] = value.StartsWith('@') && _muiCacheManager.TryGetValue(value, out var text) ? text : value;
            }
            rstNewScan.Rows.Add(row);
        }
    }
}
