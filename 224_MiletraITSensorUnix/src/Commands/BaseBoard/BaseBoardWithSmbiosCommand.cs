/*
 * Builds an smbios call for the baseboard record and maps its labelled output rows onto a
 * Baseboard message. The command string has the same shape as the dmidecode variant, and the first
 * parameter supplies the tool path. The product field is read from a differently named label.
 */
using System;
using System.Linq;
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.BaseBoard;
public class BaseBoardWithSmbiosCommand : UnixCommand<Miletra.Discovery.Model.Proto.Sensor.Unix.Baseboard>
{
    public BaseBoardWithSmbiosCommand(ILogger<BaseBoardWithSmbiosCommand> logger,
        ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
    }

    public override bool TryWithSudo => true;
    public override bool SudoRequired => true;
    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Smbios;

    /// <summary>
    /// Uses only the first parameter; calling it with no parameters makes First throw.
    /// </summary>
    public override string CommandBuilder(params string[] parameters)
    {
        return $"{parameters.First()} --type {(int)SmBiosDataType.Baseboard}";
    }

    public override Miletra.Discovery.Model.Proto.Sensor.Unix.Baseboard Parse(string commandOutput)
    {
        // The product name is looked up under "Product" rather than "Product Name", which is the
        // only label that differs from the dmidecode parser.
        var outputRows = commandOutput.Split('\n');
        var baseBoard = new Miletra.Discovery.Model.Proto.Sensor.Unix.Baseboard
        {
            Manufacturer = ParsingUtility.FindValue(outputRows, "Manufacturer", ':'),
            ProductName = ParsingUtility.FindValue(outputRows, "Product", ':'),
            Version = ParsingUtility.FindValue(outputRows, "Version", ':'),
            SerialNumber = ParsingUtility.FindValue(outputRows, "Serial Number", ':'),
            LocationInChassis = ParsingUtility.FindValue(outputRows, "Location In Chassis", ':'),
            Type = ParsingUtility.FindValue(outputRows, "Type", ':')
        };

        return baseBoard;
    }
}
