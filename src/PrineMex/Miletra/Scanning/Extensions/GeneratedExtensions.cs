extern alias sensor;
// [SVC-1] Command and WMI text without the noise lines: the sensor's (224) ParsingUtility.RemoveJunk.
namespace Miletra.Scanning.Extensions;

public static partial class GeneratedExtensions
{
    public static string RemoveJunk(this string value) => sensor::Miletra.IT.Sensor.Unix.Utility.ParsingUtility.RemoveJunk(value);
}
