/*
 * Collects system.chassis.serial values from lshal lines matching the given text, removes
 * duplicates with sort -u, and returns the quoted text; several distinct values stay
 * newline-separated once the trailing newline is trimmed.
 */
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.System;

public class SerialWithHalCommand(ILogger<SerialWithHalCommand> logger, ICommonCommandsValidator commonCommandsValidator) : UnixCommand<string>(logger, commonCommandsValidator)
{
    public override string CommandBuilder(params string[] parameters) => "lshal -t | grep '" + parameters.First().Replace("'", "'\\''") + "' | grep \"system.chassis.serial\" | sort -u | awk '{print $NF}' | grep -oP '\"\\K[^\"]*(?=\")'";

    public override string Parse(string commandOutput) => commandOutput.TrimEnd('\n');
}
