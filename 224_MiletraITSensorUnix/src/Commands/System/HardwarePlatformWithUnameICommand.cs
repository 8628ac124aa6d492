/*
 * Runs uname -i and returns the hardware platform name with only trailing newline characters
 * removed; any other whitespace is kept.
 */
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.System;

public class HardwarePlatformWithUnameICommand : UnixCommand<string>
{
    public HardwarePlatformWithUnameICommand(ILogger<HardwarePlatformWithUnameICommand> logger, Interfaces.Validators.ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
    {
    }

    public override string Command => "uname -i";

    public override string Parse(string commandOutput) => commandOutput.TrimEnd('\n');
}
