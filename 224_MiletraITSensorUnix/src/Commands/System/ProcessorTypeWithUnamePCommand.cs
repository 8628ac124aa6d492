/*
 * Runs uname -p and returns the processor type with only trailing newline characters removed from
 * the output.
 */
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.System;

public class ProcessorTypeWithUnamePCommand(ILogger<ProcessorTypeWithUnamePCommand> logger, Interfaces.Validators.ICommonCommandsValidator commonCommandsValidator)
    : UnixCommand<string>(logger, commonCommandsValidator)
{
    public override string Command => "uname -p";

    public override string Parse(string commandOutput) => commandOutput.TrimEnd('\n');
}
