/*
 * Contract that turns Hal_Find_By_Property output into a list of strings.
 */
namespace Miletra.IT.Sensor.Unix.Interfaces.Parsers.Common;

public interface IHalCommandParsersCommon
{
    public List<string> ParseDataFromHallFindByProperty(string commandResult);
}
