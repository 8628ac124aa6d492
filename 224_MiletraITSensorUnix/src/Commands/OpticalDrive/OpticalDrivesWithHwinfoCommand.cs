/*
 * Runs hwinfo, with sudo tried but not required, and turns its report into optical drive entries.
 * Parse treats each section separated by a blank line as one drive. It reads four labelled fields
 * from the section's lines with ParsingUtility.FindValue and strips the quotes around them. Every
 * non-empty section becomes an entry, even when none of the labels is found in it.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace Miletra.IT.Sensor.Unix.Commands.OpticalDrive;

public class OpticalDrivesWithHwinfoCommand : UnixCommand<List<OpticalDriveEntry>>
{
    public OpticalDrivesWithHwinfoCommand(ILogger<OpticalDrivesWithHwinfoCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
    {
    }

    public override bool TryWithSudo => true;

    public override bool SudoRequired => false;

    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Hwinfo;

    public override List<OpticalDriveEntry> Parse(string commandOutput)
    {
        var drives = commandOutput.Split(["\n\n"], StringSplitOptions.RemoveEmptyEntries).ToList();
        List<OpticalDriveEntry> opticalDrivers = [];

        foreach (var drive in drives)
        {
            var driveLines = drive.Split('\n').ToList();

            // The ?.Trim('"') removes quote marks at both ends of each found value and passes a
            // null lookup result through as null.
            OpticalDriveEntry opticalDrive = new()
            {
                Bus = ParsingUtility.FindValue(driveLines, "Bus Type", ':', 0, trim: false)?.Trim('"'),
                Product = ParsingUtility.FindValue(driveLines, "Model", ':', 0, trim: false)?.Trim('"'),
                Vendor = ParsingUtility.FindValue(driveLines, "Vendor", ':', 0, trim: false)?.Trim('"'),
                Path = ParsingUtility.FindValue(driveLines, "Device File", ':', 0, trim: false)?.Trim('"'),
            };
            opticalDrivers.Add(opticalDrive);
        }

        return opticalDrivers;
    }
}
