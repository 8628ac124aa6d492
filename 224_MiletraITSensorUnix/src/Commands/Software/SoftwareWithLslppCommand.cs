/*
 * Lists installed packages through lslpp, using awk to rejoin the first seven colon-separated
 * fields of each line. Each usable line becomes a SoftwareEntry of type Package.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Software;

public class SoftwareWithLslppCommand(ILogger<SoftwareWithLslppCommand> logger,
    ICommonCommandsValidator commonCommandsValidator) : UnixCommand<List<SoftwareEntry>>(logger, commonCommandsValidator)
{
    public override string Command =>
        "lslpp -Lq | awk -F: '{ print $1 \":\" $2 \":\" $3 \":\" $4 \":\" $5 \":\" $6 \":\" $7 }'";

    public override List<SoftwareEntry> Parse(string commandOutput)
    {
        var entries = new List<SoftwareEntry>();
        // The output is split on "\n" with a three-second regex timeout. Each line is then
        // trimmed, so a '\r' or padding never reaches the fields.
        foreach (string raw in Regex.Split(commandOutput, "\n", RegexOptions.None, TimeSpan.FromSeconds(3)).ToList())
        {
            string line = raw.Trim();
            if (string.IsNullOrWhiteSpace(line) || line.Trim().StartsWith('#'))
                continue;

            try
            {
                // Seven fields are required. For "a:b:c:d:e:f:g" the name is "b", the version "c"
                // and the description "g". Any text after a seventh colon has already been dropped
                // by awk.
                string[] items = line.Split(':');
                if (items.Length < 7) continue;

                var entry = new SoftwareEntry
                {
                    Name = items[1], Version = items[2], Description = items[6], Type = SoftwareType.Package
                };
                // When the second field is blank, the first one is used as the name. Entries still
                // without a name are skipped.
                if (string.IsNullOrWhiteSpace(entry.Name)) entry.Name = items.First();

                if (!string.IsNullOrWhiteSpace(entry.Name)) entries.Add(entry);
            }
            catch (Exception exception)
            {
                Logger.LogWarning(exception, "Failed to parse line: {Line}", raw);
            }
        }

        return entries;
    }
}
