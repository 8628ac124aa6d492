/*
 * Contract that turns hwinfo output into a list of OpticalDriveEntry records.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;

namespace Miletra.IT.Sensor.Unix.Interfaces.Parsers;

public interface IOpticalDriveParser
{
    List<OpticalDriveEntry> ParseOpticalDrivesFromHwinfo(string commandResult);
}
