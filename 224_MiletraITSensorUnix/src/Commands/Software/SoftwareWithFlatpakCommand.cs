/*
 * Lists Flatpak applications as tab-separated columns and maps each line to a SoftwareEntry of
 * type FlatpakPackage. ParseSize converts the human-readable size column into a byte count. A line
 * that fails anywhere is logged and skipped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ByteSizeLib;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Software;

public class SoftwareWithFlatpakCommand(ILogger<SoftwareWithFlatpakCommand> logger, ICommonCommandsValidator commonCommandsValidator) : UnixCommand<List<SoftwareEntry>>(logger, commonCommandsValidator)
{
    public override string Command => "flatpak list --columns=name,description,application,version,arch,size";

    public override List<SoftwareEntry> Parse(string commandOutput)
    {
        var softwareEntries = new List<SoftwareEntry>();
        // Trimming newlines from both ends first keeps an empty last line from being parsed and
        // logged.
        List<string> lines = commandOutput.Trim('\n').Split('\n').ToList();

        foreach (string line in lines)
        {
            try
            {
                // Indexes follow the --columns order, so the description is at 1 and the
                // application at 2. A line with fewer than six fields throws and lands in the
                // catch.
                List<string> items = line.Split('\t').ToList();

                var entry = new SoftwareEntry
                {
                    Name = items[0].Trim(),
                    ApplicationId = items[2].Trim(),
                    Description = items[1].Trim(),
                    Version = items[3].Trim(),
                    Architecture = items[4].Trim(),
                    Size = ParseSize(items[5].Trim()),
                    Type = SoftwareType.FlatpakPackage
                };

                softwareEntries.Add(entry);
            }
            catch (Exception ex)
            {
                Logger.LogWarning(ex, "Failed to parse line: {Line}", line);
            }
        }

        return softwareEntries;
    }

    /// <summary>
    /// '?' is blanked and ',' becomes '.', so "1,5 MB" is parsed as "1.5 MB". ByteSize.Parse throws
    /// on text it cannot read, which the caller's catch turns into a skipped line. A value of
    /// 1234.6 bytes comes out as 1235.
    /// </summary>
    private static long? ParseSize(string size)
    {
        size = size.Replace('?', ' ');
        size = size.Replace(',', '.');

        // Use CultureInfo.InvariantCulture to make sure dots are interpreted as decimal separators
        double bytes = ByteSize.Parse(size, CultureInfo.InvariantCulture).Bytes;
        return (long?)Math.Round(bytes); // Rounded to avoid decimal loss when casting to long
    }
}
