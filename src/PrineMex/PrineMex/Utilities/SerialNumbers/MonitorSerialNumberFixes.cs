// [SVC-1] A monitor's serial number as the scans save it: the serial of its descriptor text; where that is missing or unusable
// (MonitorScanner.IsUnusableSerial: empty, under 4 characters, …), the EDID's numeric serial (its hex bytes) as an unsigned decimal,
// the form the agent scan recognises as "the serial is the EDID serial number" (PushScanningService.GetMonitorFromXml).
// Maker-specific serial forms (by VESA maker ID and model) are not in the first commit: the manufacturer and model are not read.
using System.Globalization;

namespace PrineMex.Utilities.SerialNumbers;

public static partial class MonitorSerialNumberFixes
{
    public static string FixSerial(string serialNumber, object edidSerialNumber, object vesaManufacturerId, string modelNumber)
    {
        if (!global::MonitorScanner.IsUnusableSerial(serialNumber))
            return serialNumber.Trim();
        return uint.TryParse(edidSerialNumber?.ToString()?.Trim(), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out var edid) && edid != 0
            ? edid.ToString(CultureInfo.InvariantCulture)
            : serialNumber;
    }
}
