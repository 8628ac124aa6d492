/*
 * Reads /etc/redhat-release and returns its content exactly as received, including any trailing
 * newline; no trimming or parsing is done.
 */
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.System;

public class OsReleaseWithCatEtcRedhatReleaseCommand(Interfaces.Validators.ICommonCommandsValidator commonCommandsValidator, ILogger<OsReleaseWithCatEtcRedhatReleaseCommand> logger)
    : UnixCommand<string>(logger, commonCommandsValidator)
{
    public override string Command => "cat /etc/redhat-release";

    public override string Parse(string commandOutput) => commandOutput;
}
