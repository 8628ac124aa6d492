/*
 * Lists installed pacman packages, one "name version" line each, and maps every line to a
 * SoftwareEntry of type Package.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Software;

public class SoftwareWithPacmanCommand(ILogger<SoftwareWithPacmanCommand> logger, ICommonCommandsValidator commonCommandsValidator) : UnixCommand<List<SoftwareEntry>>(logger, commonCommandsValidator)
{
    public override string Command => "pacman -Q";

    public override List<SoftwareEntry> Parse(string commandOutput)
    {
        var entries = new List<SoftwareEntry>();
        foreach (string item in Regex.Split(commandOutput, "\n", RegexOptions.None, TimeSpan.FromSeconds(3)).ToList())
        {
            try
            {
                // Everything before the first space is the name and everything after it the
                // version, so "linux 6.6.1-1" gives "linux" and "6.6.1-1". A line without a space,
                // such as an empty trailing one, makes Remove(-1) throw, which the catch logs
                // before moving on.
                int firstSpace = item.IndexOf(' ');
                var entry = new SoftwareEntry
                {
                    Name = item.Remove(firstSpace).Trim(), Version = item.Substring(firstSpace + 1).Trim(),
                    Type = SoftwareType.Package
                };
                entries.Add(entry);

            }
            catch (Exception exception)
            {
                Logger.LogWarning(exception, "Failed to parse line: {Line}", item);
            }
        }

        return entries;
    }
}
