using Miletra.Discovery.Model.Proto.Sensor.Unix;

namespace Miletra.IT.Sensor.Unix.Interfaces.Parsers;

/// <summary>
/// Contract that turns a raw command result into a list of HardDiskEntry records.
/// </summary>
public interface IHardDiskParser
{
    List<HardDiskEntry> ParseHardDisks(string commandResult);
}
