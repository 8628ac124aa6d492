/*
 * Runs pkg_info without options and turns each "name-version description" line into a
 * SoftwareEntry of type Package. Lines that cannot be cut are logged and skipped.
 */
using System;
using System.Collections.Generic;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Software;

public class SoftwareWithPkgUnderscoreInfoCommand(ILogger<SoftwareWithPkgUnderscoreInfoCommand> logger,
    ICommonCommandsValidator commonCommandsValidator) : UnixCommand<List<SoftwareEntry>>(logger, commonCommandsValidator)
{
    public override string Command => "pkg_info";

    public override List<SoftwareEntry> Parse(string commandOutput)
    {
        var entries = new List<SoftwareEntry>();
        // The try block is the whole loop body, so a failing line is logged and the loop continues
        // with the next one.
        foreach (string line in commandOutput.Split('\n'))
            try
            {
                var entry = new SoftwareEntry();
                // The description is everything after the first space, and the name-version token
                // is cut at its last '-'. "gnome-shell-45.1 desktop shell" gives name
                // "gnome-shell" and version "45.1". The entry is added only after every field is
                // set, so a line with no space or no '-' throws before Add and leaves nothing
                // behind.
                int index = line.IndexOf(' ');
                entry.Description = line.Substring(index + 1).Trim();
                var nameAndVersion = line.Remove(index);
                index = nameAndVersion.LastIndexOf('-');
                entry.Name = nameAndVersion.Remove(index).Trim();
                entry.Version = nameAndVersion.Substring(index + 1).Trim();
                entry.Type = SoftwareType.Package;

                entries.Add(entry);
            }
            catch (Exception exception)
            {
                Logger.LogWarning(exception, "Failed to parse line: {Line}", line);
            }

        return entries;
    }
}
