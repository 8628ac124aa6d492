/*
 * Runs prtconf and fills a SystemInfoDto from labelled rows, using ':' for each label. Processor
 * parsing is passed to the injected IProcessorParser, which gets the whole output rather than the
 * split rows.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Dto;
using Miletra.IT.Sensor.Unix.Interfaces.Parsers;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Common.Prtconf;
public class PrtconfCommand : UnixCommand<SystemInfoDto>
{
    /// <summary>
    /// Supplied through the constructor. Parse uses it to build the processor list.
    /// </summary>
    private readonly IProcessorParser _processorParser;

    public PrtconfCommand(ILogger<PrtconfCommand> logger, ICommonCommandsValidator commonCommandsValidator,
        IProcessorParser processorParser) : base(
        logger,
        commonCommandsValidator)
    {
        _processorParser = processorParser;
    }

    public override string Command => "prtconf";

    public override SystemInfoDto Parse(string commandOutput)
    {
        var systemInfoDto = new SystemInfoDto();

        var outputRows = commandOutput.Split('\n');
        // Fields whose labels are missing get whatever FindValue returns when nothing matches. No
        // trimming is done here.
        systemInfoDto.Model = ParsingUtility.FindValue(outputRows, "SystemModel", ':');
        systemInfoDto.TotalMemory = ParsingUtility.FindValue(outputRows, "Total Memory", ':');
        systemInfoDto.Firmware = ParsingUtility.FindValue(outputRows, "Firmware Version", ':');
        systemInfoDto.Serial = ParsingUtility.FindValue(outputRows, "System Serial Number", ':');
        // Receives the raw output string, not outputRows.
        systemInfoDto.UnixPhysicalProcessors = _processorParser.ParsePhysicalProcessorFromPrtconf(commandOutput);

        return systemInfoDto;
    }
}
