/*
 * Gets a model by filtering lshal lines for the given text and system.product, taking the last
 * field of the first match, and returning the text between its double quotes.
 */
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.System;

public class ModelWithHalCommand(ILogger<ModelWithHalCommand> logger, ICommonCommandsValidator commonCommandsValidator) : UnixCommand<string>(logger, commonCommandsValidator)
{
    public override string CommandBuilder(params string[] parameters) => "lshal -t | grep '" + parameters.First().Replace("'", "'\\''") + "' | grep \"system.product\" | awk 'NR==1{print $NF}' | grep -oP '\"\\K[^\"]*(?=\")'";

    public override string Parse(string commandOutput) => commandOutput.TrimEnd('\n');
}
