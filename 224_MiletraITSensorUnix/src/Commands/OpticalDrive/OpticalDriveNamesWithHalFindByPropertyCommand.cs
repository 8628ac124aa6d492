/*
 * Asks HAL for devices whose info.capabilities key holds the string storage.cdrom. Parsing the
 * output is left entirely to the injected IHalCommandParsersCommon, which returns a list of
 * strings.
 */
using Miletra.IT.Sensor.Unix.Interfaces.Parsers.Common;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace Miletra.IT.Sensor.Unix.Commands.OpticalDrive;

public class OpticalDriveNamesWithHalFindByPropertyCommand : UnixCommand<List<string>>
{
    private readonly IHalCommandParsersCommon _halCommandParsersCommon;

    public OpticalDriveNamesWithHalFindByPropertyCommand(IHalCommandParsersCommon halCommandParsersCommon, ILogger<OpticalDriveNamesWithHalFindByPropertyCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
    {
        _halCommandParsersCommon = halCommandParsersCommon;
    }

    /// <summary>
    /// Interpolating the enum value calls its ToString, so the member's name becomes the command
    /// word.
    /// </summary>
    public override string Command => $"{Miletra.IT.Sensor.Unix.Enums.UnixBaseCommand.Hal_Find_By_Property} --key info.capabilities --string storage.cdrom";

    public override List<string> Parse(string commandOutput)
    {
        return _halCommandParsersCommon.ParseDataFromHallFindByProperty(commandOutput);
    }
}
