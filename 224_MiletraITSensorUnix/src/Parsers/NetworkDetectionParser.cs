/*
 * Splits the output on the given separator and returns the first piece containing "Ethernet",
 * case-sensitive, or null when none does.
 */
using Miletra.IT.Sensor.Unix.Interfaces.Parsers;

namespace Miletra.IT.Sensor.Unix.Parsers;

public class NetworkDetectionParser : INetworkDetectionParser
{
    public string ParseIfconfigMacAddress(string commandResult, char separator)
    {
        return commandResult.Split(separator).ToList().FirstOrDefault(x => x.Contains("Ethernet"));
    }
}
