/*
 * Contract for processor parsing. It returns a list of physical processors from one output and a
 * single model name, possibly null, from another.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;

namespace Miletra.IT.Sensor.Unix.Interfaces.Parsers;

public interface IProcessorParser
{
    public List<PhysicalProcessorEntry> ParsePhysicalProcessorFromPrtconf(string commandResult);

    public string? ParsePhysicalProcessorModelNameFromPsrinfoPv(string commandResult);
}
