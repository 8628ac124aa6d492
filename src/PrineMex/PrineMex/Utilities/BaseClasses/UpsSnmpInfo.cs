// What a UPS's SNMP agent tells of it (Ups.UpsSnmp picks the OID set whose "Model" OID answers, reads the whole set and keeps
// it here; IpScanner.SaveUpsSnmpInfo writes it to tblUps). The sets: the UPS MIB of RFC 1628 (battery voltage and current in
// 0.1 V / 0.1 A) and APC's PowerNet MIB (whole units; its run time and time on battery in TimeTicks).
using System.Collections.Generic;
using System.Data;
using SnmpSharpNet;

namespace PrineMex.Utilities.BaseClasses;

public partial class UpsSnmpInfo
{
    private const string UpsMib = "1.3.6.1.2.1.33.1.";
    private const string PowerNet = "1.3.6.1.4.1.318.1.1.1.";
    private static readonly HashSet<string> TenthsOids = [UpsMib + "2.5.0", UpsMib + "2.6.0"];
    private static readonly HashSet<string> TimeTickMinutesOids = [PowerNet + "2.2.3.0"];
    private static readonly string[] Columns =
        ["BatteryStatus", "EstimatedChargeRemaining", "EstimatedMinutesRemaining", "BatteryVoltage", "BatteryTemperature", "SecondsOnBattery", "BatteryCurrent"];

    private readonly Dictionary<string, string> values = new();

    public UpsSnmpInfo(Dictionary<Oid, AsnType> dictData, Dictionary<string, string> chosenOid)
    {
        foreach (var (oid, field) in chosenOid)
        {
            if (!dictData.TryGetValue(new Oid(oid), out var value) || value is null or Null) continue;
            var text = value switch
            {
                TimeTicks ticks when TimeTickMinutesOids.Contains(oid) => (ticks.Milliseconds / 60000).ToString(),
                TimeTicks ticks => (ticks.Milliseconds / 1000).ToString(),
                _ when TenthsOids.Contains(oid) && decimal.TryParse(value.ToString(), out var tenths) => (tenths / 10).ToString(System.Globalization.CultureInfo.InvariantCulture),
                _ => value.ToString()
            };
            if (string.IsNullOrWhiteSpace(text) || text.Trim().ToLowerInvariant() == "null") continue;
            values[field] = text.Trim();
        }

        Manufacturer = values.GetValueOrDefault("Manufacturer") ?? (chosenOid.ContainsKey(PowerNet + "1.1.1.0") ? "APC" : null);
        Model = values.GetValueOrDefault("Model");
        Name = values.GetValueOrDefault("Name");
    }

    public string Manufacturer { get; set; }
    public string Model { get; set; }
    public string Name { get; set; }

    /// <summary>The battery readings into the tblUps row; those the agent did not give stay DBNull.</summary>
    public void FillDataRow(DataRow dr)
    {
        foreach (var column in Columns)
            if (dr.Table.Columns.Contains(column))
                dr[column] = values.TryGetValue(column, out var text) && decimal.TryParse(text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var number)
                    ? System.Convert.ChangeType(number, dr.Table.Columns[column].DataType, System.Globalization.CultureInfo.InvariantCulture)
                    : System.DBNull.Value;
    }

    /// <summary>The OID sets a UPS may answer, each OID with the field it holds; every set has a "Model".</summary>
    public static List<Dictionary<string, string>> GetAllOids() =>
    [
        new()
        {
            [UpsMib + "1.1.0"] = "Manufacturer", [UpsMib + "1.2.0"] = "Model", [UpsMib + "1.5.0"] = "Name",
            [UpsMib + "2.1.0"] = "BatteryStatus", [UpsMib + "2.2.0"] = "SecondsOnBattery", [UpsMib + "2.3.0"] = "EstimatedMinutesRemaining",
            [UpsMib + "2.4.0"] = "EstimatedChargeRemaining", [UpsMib + "2.5.0"] = "BatteryVoltage", [UpsMib + "2.6.0"] = "BatteryCurrent",
            [UpsMib + "2.7.0"] = "BatteryTemperature",
        },
        new()
        {
            [PowerNet + "1.1.1.0"] = "Model", [PowerNet + "1.1.2.0"] = "Name", [PowerNet + "2.1.1.0"] = "BatteryStatus",
            [PowerNet + "2.1.2.0"] = "SecondsOnBattery", [PowerNet + "2.2.1.0"] = "EstimatedChargeRemaining", [PowerNet + "2.2.2.0"] = "BatteryTemperature",
            [PowerNet + "2.2.3.0"] = "EstimatedMinutesRemaining", [PowerNet + "2.2.8.0"] = "BatteryVoltage", [PowerNet + "2.2.9.0"] = "BatteryCurrent",
        },
    ];
}
