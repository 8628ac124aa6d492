/*
 * Runs uname -v and returns the kernel version with only trailing newline characters removed from
 * the output.
 */
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.System;

public class KernelVersionWithUnameVCommand(ILogger<KernelVersionWithUnameVCommand> logger, Interfaces.Validators.ICommonCommandsValidator commonCommandsValidator)
    : UnixCommand<string>(logger, commonCommandsValidator)
{
    public override string Command => "uname -v";

    public override string Parse(string commandOutput) => commandOutput.TrimEnd('\n');
}
