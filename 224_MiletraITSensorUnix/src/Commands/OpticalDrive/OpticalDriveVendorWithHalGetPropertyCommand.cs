/*
 * Builds a hal-get-property query for the system.hardware.product property of one device and
 * returns the output without trailing newlines. The device must be the first parameter, because
 * First throws on an empty array. The command word is the enum member's name text, taken via
 * nameof.
 */
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;
using System.Linq;

namespace Miletra.IT.Sensor.Unix.Commands.OpticalDrive;

public class OpticalDriveVendorWithHalGetPropertyCommand : UnixCommand<string>
{
    public OpticalDriveVendorWithHalGetPropertyCommand(ILogger<OpticalDriveVendorWithHalGetPropertyCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
    {
    }

    public override string CommandBuilder(params string[] parameters)
    {
        return @$"{nameof(Miletra.IT.Sensor.Unix.Enums.UnixBaseCommand.Hal_Get_Property)} {parameters.First()} system.hardware.product";
    }

    public override string Parse(string commandOutput)
    {
        return commandOutput.TrimEnd('\n');
    }
}
