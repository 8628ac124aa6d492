/*
 * Builds a hal-get-property query for the info.bus property of one device and returns the output
 * without trailing newlines. The device must be the first parameter, because First throws on an
 * empty array. The command word is the enum member's name text, taken via nameof.
 */
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;
using System.Linq;

namespace Miletra.IT.Sensor.Unix.Commands.OpticalDrive;

public class OpticalDriveBusWithHalGetPropertyCommand : UnixCommand<string>
{
    public OpticalDriveBusWithHalGetPropertyCommand(ILogger<OpticalDriveBusWithHalGetPropertyCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
    {
    }

    public override string CommandBuilder(params string[] parameters)
    {
        return @$"{nameof(Miletra.IT.Sensor.Unix.Enums.UnixBaseCommand.Hal_Get_Property)} {parameters.First()} info.bus";
    }

    public override string Parse(string commandOutput)
    {
        return commandOutput.TrimEnd('\n');
    }
}
