// [SVC-1] A monitor's serial number as the scans save it: the serial of its descriptor text; where that is missing or unusable
// (MonitorScanner.IsUnusableSerial: empty, under 4 characters, …), the EDID's numeric serial (hex) when that one is usable.
// Maker-specific serial forms (by VESA maker ID and model) are not in the first commit: the manufacturer and model are not read.
namespace PrineMex.Utilities.SerialNumbers;

public static partial class MonitorSerialNumberFixes
{
    public static string FixSerial(string serialNumber, object edidSerialNumber, object vesaManufacturerId, string modelNumber)
    {
        if (!global::MonitorScanner.IsUnusableSerial(serialNumber))
            return serialNumber.Trim();
        var edid = edidSerialNumber?.ToString()?.Trim();
        return !global::MonitorScanner.IsUnusableSerial(edid) ? edid : serialNumber;
    }
}
