/*
 * Lists packages with pkg_info and splits each "name-version description" line into a
 * SoftwareEntry of type Package. Lines that cannot be split are logged and skipped.
 */
using System;
using System.Collections.Generic;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Software;

public class SoftwareWithPkgSpaceInfoCommand(ICommonCommandsValidator commonCommandsValidator,
    ILogger<SoftwareWithPkgSpaceInfoCommand> logger) : UnixCommand<List<SoftwareEntry>>(logger, commonCommandsValidator)
{
    public override string Command => "pkg_info -a -i";

    public override List<SoftwareEntry> Parse(string commandOutput)
    {
        var entries = new List<SoftwareEntry>();
        foreach (string item in commandOutput.Split('\n'))
        {
            try
            {
                // The first space ends the package token, and the last '-' inside that token
                // separates name from version. "py3-six-1.16.0 Python helpers" gives name
                // "py3-six", version "1.16.0" and description "Python helpers". A line with no
                // space, or no '-' before it, throws and is logged, and that includes an empty
                // line.
                int index = item.IndexOf(' ');
                string description = item.Substring(index + 1).Trim();
                string tmp = item.Remove(index);
                index = tmp.LastIndexOf('-');
                var entry = new SoftwareEntry
                {
                    Description = description, Name = tmp.Remove(index).Trim(),
                    Version = tmp.Substring(index + 1).Trim(), Type = SoftwareType.Package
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
