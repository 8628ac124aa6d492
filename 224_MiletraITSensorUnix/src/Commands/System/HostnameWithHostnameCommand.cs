/*
 * Runs hostname and returns its output with trailing newline characters removed; leading or other
 * whitespace is kept.
 */
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.System;

public class HostnameWithHostnameCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<HostnameWithHostnameCommand> logger) :UnixCommand<string>(logger, commonCommandsValidator)
{
    public override string Command => "hostname";

    public override string Parse(string commandOutput) => commandOutput.TrimEnd('\n');
}
