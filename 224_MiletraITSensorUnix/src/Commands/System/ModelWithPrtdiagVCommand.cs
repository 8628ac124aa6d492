/*
 * Looks up the value labelled System Configuration in the output lines and trims it; if the lookup
 * returns null, Parse returns null too.
 */
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.System;

public class ModelWithPrtdiagVCommand(Interfaces.Validators.ICommonCommandsValidator commonCommandsValidator, ILogger<ModelWithPrtdiagVCommand> logger)
    : UnixCommand<string>(logger, commonCommandsValidator)
{
    public override string Parse(string commandOutput) => ParsingUtility.FindValue(commandOutput.Split('\n'), "System Configuration")?.Trim();
}
