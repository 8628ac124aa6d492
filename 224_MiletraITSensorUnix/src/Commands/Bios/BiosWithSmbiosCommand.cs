/*
 * Runs smbios for the BIOS record and fills a Bios message from its labelled rows. It then
 * converts the release date text into a timestamp when that text parses. The flow matches the
 * dmidecode variant, except that the version and address are read from labels named for smbios
 * output.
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
public class BiosWithSmbiosCommand : UnixCommand<Miletra.Discovery.Model.Proto.Sensor.Unix.Bios>
{
    public BiosWithSmbiosCommand(ILogger<BiosWithSmbiosCommand> logger,
        ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
    }

    public override bool TryWithSudo => true;
    public override bool SudoRequired => true;
    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Smbios;

    public override string CommandBuilder(params string[] parameters)
    {
        // Takes the tool path from the first parameter, and First throws if none is given.
        return $"{parameters.First()} --type {(int)SmBiosDataType.Bios}";
    }

    public override Miletra.Discovery.Model.Proto.Sensor.Unix.Bios Parse(string commandOutput)
    {
        // Version is read from "BIOS Revision" and Address from "Starting Address". The other
        // labels are the same as in the dmidecode parser.
        var outputRows = commandOutput.Split('\n');
        var bios = new Miletra.Discovery.Model.Proto.Sensor.Unix.Bios
        {
            Vendor = ParsingUtility.FindValue(outputRows, "Vendor", ':'),
            Version = ParsingUtility.FindValue(outputRows, "BIOS Revision", ':'),
            ReleaseDate = ParsingUtility.FindValue(outputRows, "Release Date", ':'),
            Address = ParsingUtility.FindValue(outputRows, "Starting Address", ':'),
            RuntimeSize = ParsingUtility.FindValue(outputRows, "Runtime Size", ':'),
            RomSize = ParsingUtility.FindValue(outputRows, "ROM Size", ':')
        };

        // When the date text cannot be converted, ReleaseDateUtc is left unset and ReleaseDate
        // still holds the raw text.
        var releaseDateUtc = ParsingUtility.ConvertStringToDateTime(bios.ReleaseDate);
        if (releaseDateUtc != null)
        {
            // FromDateTime accepts only UTC-kind values, which is why the kind is set first.
            bios.ReleaseDateUtc =
                Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(releaseDateUtc.Value.SetKind(DateTimeKind.Utc));
        }

        return bios;
    }
}
