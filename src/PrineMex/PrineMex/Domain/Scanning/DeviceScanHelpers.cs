// DeviceScanHelpers members of the IP and SNMP scans (groups G3/G4): MAC forms, the MAC vendor (032's IEEE table),
// the device type an SNMP object ID is mapped to (tsysOidLookup).
using System.Linq;

namespace PrineMex.Domain.Scanning;

public static partial class DeviceScanHelpers
{
    /// <summary>A MAC in any of the forms agents give ("00 1A 2B 3C 4D 5E", "00-1a-2b-3c-4d-5e", "001A.2B3C.4D5E",
    /// "0:1a:2b:3c:4d:5e") as "00:1A:2B:3C:4D:5E"; empty when the text holds no MAC.</summary>
    public static string NormalizeMac(string value)
    {
        if (string.IsNullOrWhiteSpace(value)) return string.Empty;
        var parts = value.Trim().Split([' ', ':', '-', '.'], StringSplitOptions.RemoveEmptyEntries);
        // one byte per part ("0:1a:…"), or the twelve hex digits in any grouping
        var hex = parts.Length == 6 && parts.All(p => p.Length <= 2) ? string.Concat(parts.Select(p => p.PadLeft(2, '0'))) : string.Concat(parts);
        if (hex.Length != 12 || !hex.All(Uri.IsHexDigit)) return string.Empty;
        return string.Join(":", Enumerable.Range(0, 6).Select(i => hex.Substring(i * 2, 2).ToUpperInvariant()));
    }

    /// <summary>The vendor the IEEE registries give for the MAC, after the configured manufacturer translations; empty when unknown.</summary>
    public static string ScanMAC(object mac, PrineMex.Config.ScanConfiguration scanConfig) => GetManufacturerFromMAC(mac?.ToString(), scanConfig);

    public static string GetManufacturerFromMAC(string arg0, global::PrineMex.BL.IScanConfig arg1)
    {
        var mac = NormalizeMac(arg0);
        if (mac.Length == 0 || !global::Miletra.Lookups.MacOui.Lookup.TryGetVendor(mac, out var vendor)) return string.Empty;
        return arg1 is PrineMex.Config.ScanConfiguration config ? config.TranslateManufacturer(vendor) : vendor;
    }

    /// <summary>Gives the asset the device type tsysOidLookup holds for its SNMP object ID; other IDs leave the type as it is.</summary>
    public static void ApplySnmpObjectId(string arg0, global::PrineMex.Domain.Scanning.IScanningAsset arg1)
    {
        var lookup = string.IsNullOrWhiteSpace(arg0) ? null : ServiceStart.Repositories2.TsysOidLookup.GetData(arg0.Trim());
        if (lookup != null) arg1.AssetType = lookup.ItemType;
    }

    public static void RetrieveV2(string arg0, global::PrineMex.Domain.Scanning.ScanningAsset arg1) => ApplySnmpObjectId(arg0, arg1);
}
