/*
 * Lists installed Debian packages with a dpkg-query format that prints ten '|'-separated fields
 * per package, one package per line. Validate rejects empty output, and output containing no '|',
 * before it checks the status code. Parse maps each line's fields by position onto a SoftwareEntry
 * and its Debian data points.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Exceptions;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Software;

public class SoftwareWithDpkgQueryCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<SoftwareWithDpkgQueryCommand> logger) : UnixCommand<List<SoftwareEntry>>(logger, commonCommandsValidator)
{
    private readonly ICommonCommandsValidator _commonCommandsValidator = commonCommandsValidator;

    public override string Command => "dpkg-query -W -f '${binary:Package}|${Version}|${Architecture}|${binary:Summary}|${Installed-Size}|${Maintainer}|${Binary:Package}|${db:Status-Abbrev}|${source:Package}|${source:Version}\n'";

    public override void Validate(CommandResult commandResult)
    {
        _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);

        // Output with no '|' anywhere is rejected as UnixInvalidOutputFormatException before the
        // status code is looked at.
        if (!commandResult.Output.Contains('|')) throw new UnixInvalidOutputFormatException(commandResult.Output);

        _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
    }

    public override List<SoftwareEntry> Parse(string commandOutput)
    {
        var lines =  commandOutput.Split(['\n'], StringSplitOptions.RemoveEmptyEntries).ToList();

        var softwareEntries = new List<SoftwareEntry>();

        foreach (string line in lines)
        {
            // Fields follow the order of the format string. Index 6 is ${Binary:Package}, 7 the
            // status abbreviation, and 8 and 9 the source package and source version. A line with
            // fewer than ten fields raises IndexOutOfRangeException out of Parse, since there is
            // no per-line catch.
            string[] items = line.Split('|');

            // A non-numeric Installed-Size, such as an empty field, becomes 0.
            var softwareEntry = new SoftwareEntry
            {
                Name = items[0],
                Version = items[1],
                Architecture = items[2],
                Description = items[3],
                Size = long.TryParse(items[4], out long size) ? size : 0,
                SoftwarePublisher = items[5],
                Type = SoftwareType.Package,
                DebianDataPoints = new DebianBasedSoftwareDataPoints
                {
                    BinaryPackageName = items[6],
                    DpkgStatusAbbrev = items[7],
                    SourcePackageName = items[8],
                    SourceVersion = items[9]
                }
            };

            softwareEntries.Add(softwareEntry);
        }

        return softwareEntries;
    }
}
