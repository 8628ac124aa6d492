namespace Miletra.IT.Sensor.Unix.Interfaces.Parsers;

/// <summary>
/// Contract that takes command output and a caller-chosen separator character and returns one
/// string.
/// </summary>
public interface INetworkDetectionParser
{
    string ParseIfconfigMacAddress(string commandResult, char separator);
}
