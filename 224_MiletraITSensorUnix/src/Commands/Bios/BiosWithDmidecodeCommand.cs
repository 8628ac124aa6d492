/*
 * Runs dmidecode for the BIOS record and maps its labelled rows onto a Bios message. It then tries
 * to turn the raw release date text into a protobuf timestamp. The tool path arrives as the first
 * parameter of CommandBuilder, and the type number comes from the SmBiosDataType enum.
 */
using System;
using System.Linq;
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Bios;
public class BiosWithDmidecodeCommand : UnixCommand<Miletra.Discovery.Model.Proto.Sensor.Unix.Bios>
{
    public BiosWithDmidecodeCommand(ILogger<BiosWithDmidecodeCommand> logger,
        ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
    }

    public override bool TryWithSudo => true;
    public override bool SudoRequired => true;
    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.DmiDecode;

    public override string CommandBuilder(params string[] parameters)
    {
        // Calling this with no parameters makes First throw; any extra parameters are ignored.
        return $"{parameters.First()} --type {(int)SmBiosDataType.Bios}";
    }

    public override Miletra.Discovery.Model.Proto.Sensor.Unix.Bios Parse(string commandOutput)
    {
        // Each field is found by its label with ':' as the separator; ReleaseDate is kept as the
        // original text.
        var outputRows = commandOutput.Split('\n');
        var bios = new Miletra.Discovery.Model.Proto.Sensor.Unix.Bios
        {
            Vendor = ParsingUtility.FindValue(outputRows, "Vendor", ':'),
            Version = ParsingUtility.FindValue(outputRows, "Version", ':'),
            ReleaseDate = ParsingUtility.FindValue(outputRows, "Release Date", ':'),
            Address = ParsingUtility.FindValue(outputRows, "Address", ':'),
            RuntimeSize = ParsingUtility.FindValue(outputRows, "Runtime Size", ':'),
            RomSize = ParsingUtility.FindValue(outputRows, "ROM Size", ':')
        };

        // ConvertStringToDateTime returns a nullable value. ReleaseDateUtc is set only when the
        // text could be parsed, so a date that does not parse leaves the timestamp unset instead
        // of failing the whole parse.
        var releaseDateUtc = ParsingUtility.ConvertStringToDateTime(bios.ReleaseDate);
        if (releaseDateUtc != null)
        {
            // Timestamp.FromDateTime throws unless the DateTime Kind is Utc, so the kind is set to
            // Utc before the conversion.
            bios.ReleaseDateUtc =
                Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(releaseDateUtc.Value.SetKind(DateTimeKind.Utc));
        }

        return bios;
    }
}
