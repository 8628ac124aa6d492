/*
 * Splits command output on '\n' and drops empty lines, so a trailing newline adds no entry; lines
 * are not trimmed, so a trailing '\r' stays.
 */
using Miletra.IT.Sensor.Unix.Interfaces.Parsers.Common;

namespace Miletra.IT.Sensor.Unix.Parsers.Common;

public class HalCommandParsersCommon : IHalCommandParsersCommon
{
    public List<string> ParseDataFromHallFindByProperty(string commandResult)
    {
        var arrDevice = commandResult.Split('\n').ToList<string>();
        arrDevice.RemoveAll(x => x == "");
        return arrDevice;
    }
}
