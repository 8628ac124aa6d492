/*
 * Lists packages with pkg_info and builds a SoftwareEntry from each piece of output. The values
 * are read by their labels "Information for", "Version", "Machine Arch", "Comment" and "Install
 * Date" through ParsingUtility.FindValue. Pieces without a name are dropped, and a piece that
 * throws is logged and skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Google.Protobuf.WellKnownTypes;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Software;

public class SoftwareWithPkgInfoIlCommand(ICommonCommandsValidator commonCommandsValidator,
    ILogger<SoftwareWithPkgInfoIlCommand> logger) : UnixCommand<List<SoftwareEntry>>(logger, commonCommandsValidator)
{
    public override string Command => "pkg_info -I -a -i";

    public override List<SoftwareEntry> Parse(string commandOutput)
    {
        var entries = new List<SoftwareEntry>();
        foreach (string item in Regex.Split(commandOutput, "\n", RegexOptions.None, TimeSpan.FromSeconds(3)).ToList())
        {
            try
            {
                // Each piece from the regex split is split again on '\n', so FindValue receives
                // the string array it searches.
                string[] lines = item.Split('\n');
                var entry = new SoftwareEntry
                {
                    Name = ParsingUtility.FindValue(lines, "Information for"),
                    Version = ParsingUtility.FindValue(lines, "Version"),
                    Architecture = ParsingUtility.FindValue(lines, "Machine Arch"),
                    Description = ParsingUtility.FindValue(lines, "Comment"),
                    InstallDate = ParsingUtility.FindValue(lines, "Install Date"),
                    Type = SoftwareType.Package
                };

                // The raw install date text stays in InstallDate. When
                // ParsingUtility.ConvertStringToDateTime yields a value, SetKind(DateTimeKind.Utc)
                // is applied before ToTimestamp, because Protobuf's conversion throws for a
                // DateTime whose kind is not UTC.
                var installDate = ParsingUtility.ConvertStringToDateTime(entry.InstallDate);
                if (installDate.HasValue)
                    entry.InstallDateUtc = installDate.Value.SetKind(DateTimeKind.Utc).ToTimestamp();

                if (!string.IsNullOrWhiteSpace(entry.Name)) entries.Add(entry);
            }
            catch (Exception exception)
            {
                Logger.LogWarning(exception, "Failed to parse line: {Line}", item);
            }
        }

        return entries;
    }
}
