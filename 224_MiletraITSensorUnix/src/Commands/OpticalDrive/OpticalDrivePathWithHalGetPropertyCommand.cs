/*
 * Builds a hal-get-property query that passes "--key info.udi --string" after the device given as
 * the first parameter. It returns the output without trailing newlines. First throws on an empty
 * parameter array, and the command word is the enum member's name via nameof.
 */
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;
using System.Linq;

namespace Miletra.IT.Sensor.Unix.Commands.OpticalDrive;

public class OpticalDrivePathWithHalGetPropertyCommand : UnixCommand<string>
{
    public OpticalDrivePathWithHalGetPropertyCommand(ILogger<OpticalDrivePathWithHalGetPropertyCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
    {
    }

    public override string CommandBuilder(params string[] parameters)
    {
        return @$"{nameof(Miletra.IT.Sensor.Unix.Enums.UnixBaseCommand.Hal_Get_Property)} {parameters.First()} --key info.udi --string";
    }

    public override string Parse(string commandOutput)
    {
        return commandOutput.TrimEnd('\n');
    }
}
