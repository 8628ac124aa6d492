/*
 * Lists packages reported by equery and maps each output line to a SoftwareEntry of type Package.
 * Name, version and repository come from fields split on the literal "+;:;+".
 */
using System;
using System.Collections.Generic;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Software;

public class SoftwareWithEqueryCommand(ILogger<SoftwareWithEqueryCommand> logger, ICommonCommandsValidator commonCommandsValidator) : UnixCommand<List<SoftwareEntry>>(logger, commonCommandsValidator)
{
    public override string Command => "equery list --format=\"$name${Separator}$version${Separator}$repo${Separator}\" '*'";

    public override List<SoftwareEntry> Parse(string commandOutput)
    {
        var softwareEntries = new List<SoftwareEntry>();
        string[] lines = commandOutput.Split(['\n'], StringSplitOptions.RemoveEmptyEntries);
        const string separator = "+;:;+";
        string[] separatorSplit = [separator];

        foreach (string line in lines)
        {
            try
            {
                // Splitting on the whole string rather than on single characters keeps any '+',
                // ';' or ':' inside values intact. "bash+;:;+5.2+;:;+gentoo+;:;+" yields four
                // items, the last one empty.
                string[] items = line.Split(separatorSplit, StringSplitOptions.None);
                // Fewer than three items means the line is skipped without a warning.
                if (items.Length < 3) continue;
                SoftwareEntry entry = new SoftwareEntry
                {
                    Name = items[0], Version = items[1], Release = items[2],
                    Type = SoftwareType.Package
                };
                // The repository field is stored in Release, and entries with a blank name are not
                // added.
                if (!string.IsNullOrWhiteSpace(entry.Name)) softwareEntries.Add(entry);
            }
            catch (Exception exception)
            {
                Logger.LogWarning(exception, "Failed to parse line: {Line}", line);
            }
        }

        return softwareEntries;
    }
}
