extern alias sensor;
// [SVC-1] The agent scan's text values without the noise lines: the sensor's (224) ParsingUtility.RemoveJunk.
namespace PrineMex.Utilities.Strings;

public static partial class StringHelpers
{
    public static string RemoveJunk(dynamic arg0) => sensor::Miletra.IT.Sensor.Unix.Utility.ParsingUtility.RemoveJunk(arg0 == null ? null : (string)arg0.ToString());
}
