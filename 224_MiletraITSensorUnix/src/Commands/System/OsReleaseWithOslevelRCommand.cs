/*
 * Runs oslevel -r and puts AIX and a space in front of the raw output; unlike its sibling
 * commands, it does not trim the trailing newline.
 */
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.System;

public class OsReleaseWithOslevelRCommand(ILogger<OsReleaseWithOslevelRCommand> logger, Interfaces.Validators.ICommonCommandsValidator commonCommandsValidator)
    : UnixCommand<string>(logger, commonCommandsValidator)
{
    public override string Command => "oslevel -r";

    public override string Parse(string commandOutput) => "AIX " + commandOutput;
}
