/*
 * Builds a dmidecode call that asks only for the SMBIOS baseboard record, and turns the text it
 * prints into a Baseboard message. CommandBuilder takes the tool path as its first parameter and
 * appends the type number. Parse then splits the output into rows and looks up each field by its
 * label, using ':' as the separator.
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
public class BaseBoardWithDmidecodeCommand : UnixCommand<Miletra.Discovery.Model.Proto.Sensor.Unix.Baseboard>
{
    public BaseBoardWithDmidecodeCommand(ILogger<BaseBoardWithDmidecodeCommand> logger,
        ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
    }

    /// <summary>
    /// Both sudo flags are set, the same as for the other SMBIOS record readers in this folder.
    /// </summary>
    public override bool TryWithSudo => true;
    public override bool SudoRequired => true;
    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.DmiDecode;

    public override string CommandBuilder(params string[] parameters)
    {
        // Only the first parameter is used and any others are ignored; First throws if no
        // parameter is passed. The type number is the SmBiosDataType.Baseboard enum value cast to
        // int.
        return $"{parameters.First()} --type {(int)SmBiosDataType.Baseboard}";
    }

    public override Miletra.Discovery.Model.Proto.Sensor.Unix.Baseboard Parse(string commandOutput)
    {
        // Splitting on '\n' alone leaves any '\r' at the end of a row. Every lookup scans all of
        // the rows.
        var outputRows = commandOutput.Split('\n');
        var baseBoard = new Miletra.Discovery.Model.Proto.Sensor.Unix.Baseboard
        {
            Manufacturer = ParsingUtility.FindValue(outputRows, "Manufacturer", ':'),
            ProductName = ParsingUtility.FindValue(outputRows, "Product Name", ':'),
            Version = ParsingUtility.FindValue(outputRows, "Version", ':'),
            SerialNumber = ParsingUtility.FindValue(outputRows, "Serial Number", ':'),
            LocationInChassis = ParsingUtility.FindValue(outputRows, "Location In Chassis", ':'),
            Type = ParsingUtility.FindValue(outputRows, "Type", ':')
        };

        return baseBoard;
    }
}
