/*
 * Defines commands that list disks by running df with several flag sets, or lsblk. Each command
 * pairs a fixed Command string with a Parse method that turns the captured output into entries.
 * Most df variants pass the raw text to the injected IHardDiskParser. The df -Tk variant splits
 * its columns itself, and lsblk output is read as JSON. Each constructor passes only the logger
 * and ICommonCommandsValidator to the UnixCommand base, and Parse keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Dto;
using Miletra.IT.Sensor.Unix.Interfaces.Parsers;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

#pragma warning disable SYSLIB1045 // Convert to 'GeneratedRegexAttribute'.

namespace Miletra.IT.Sensor.Unix.Commands.HardDisk
{
    public class HardDisksWithDfPkCommand : UnixCommand<List<HardDiskEntry>>
    {
        /// <summary>
        /// Injected parser used by the df variants; Parse hands it the raw output unchanged.
        /// </summary>
        private readonly IHardDiskParser hardDiskParser;

        public HardDisksWithDfPkCommand(ICommonCommandsValidator commonCommandsValidator, IHardDiskParser hardDiskParser, ILogger<HardDisksWithDfPkCommand> logger)
            : base(logger, commonCommandsValidator)
        {
            this.hardDiskParser = hardDiskParser;
        }

        /// <summary>
        /// -P asks for one line per filesystem in POSIX layout, -k for 1024-byte blocks and -T for
        /// a filesystem type column.
        /// </summary>
        public override string Command => "df -PkT";

        public override List<HardDiskEntry> Parse(string commandOutput)
        {
            return hardDiskParser.ParseHardDisks(commandOutput);
        }
    }

    public class HardDisksWithDfTkCommand : UnixCommand<List<HardDiskEntry>>
    {
        public HardDisksWithDfTkCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<HardDisksWithDfTkCommand> logger)
            : base(logger, commonCommandsValidator)
        {
        }

        public override string Command => "df -Tk";

        public override List<HardDiskEntry> Parse(string commandOutput)
        {
            // Splitting always yields at least one element, so removing the first line (the
            // header) never throws; an empty output leaves an empty list. List.Remove then drops
            // only the first empty line, such as the one a trailing newline leaves.
            List<string> removedHeadersAndEmptyLines = commandOutput.Split('\n').ToList();
            removedHeadersAndEmptyLines.RemoveAt(0);
            removedHeadersAndEmptyLines.Remove(string.Empty);

            // The header is tested on the unmodified output. When it lacks the word Type (compared
            // case-insensitively in the current culture), the layout is not the expected one and
            // an empty list is returned. An empty output also ends here.
            if (commandOutput.Split('\n').First().Contains("Type", StringComparison.CurrentCultureIgnoreCase))
            {
                var result = new List<HardDiskEntry>();

                foreach (var df in removedHeadersAndEmptyLines)
                {
                    // Columns are separated by runs of spaces, so dropping empty pieces leaves the
                    // fields in order. For example, /dev/sda1  ext4  1000  400  600  40% / gives
                    // Filesystem /dev/sda1, Type ext4, Size 1000, Used 400, Available 600,
                    // Percentage 40% and MountedOn /.
                    var splitdf = df.Split(' ').Where(c => c != "").ToList();

                    HardDiskEntry entry = new HardDiskEntry
                    {
                        Filesystem = splitdf[0],
                        Type = splitdf[1],
                        Size = splitdf[2],
                        Used = splitdf[3],
                        Available = splitdf[4],
                        Percentage = splitdf[5],
                        MountedOn = splitdf[6],
                    };

                    result.Add(entry);
                }

                return result;
            }
            else
            {
                return new List<HardDiskEntry>();
            }
        }
    }

    public class HardDisksWithDfgCommand : UnixCommand<List<HardDiskEntry>>
    {
        private readonly IHardDiskParser hardDiskParser;

        public HardDisksWithDfgCommand(ICommonCommandsValidator commonCommandsValidator, IHardDiskParser hardDiskParser, ILogger<HardDisksWithDfgCommand> logger)
            : base(logger, commonCommandsValidator)
        {
            this.hardDiskParser = hardDiskParser;
        }

        public override string Command => "df -Pg";

        public override List<HardDiskEntry> Parse(string commandOutput)
        {
            return hardDiskParser.ParseHardDisks(commandOutput);
        }
    }

    public class HardDisksWithDfkCommand : UnixCommand<List<HardDiskEntry>>
    {
        private readonly IHardDiskParser hardDiskParser;

        public HardDisksWithDfkCommand(ICommonCommandsValidator commonCommandsValidator, IHardDiskParser hardDiskParser, ILogger<HardDisksWithDfkCommand> logger)
            : base(logger, commonCommandsValidator)
        {
            this.hardDiskParser = hardDiskParser;
        }

        public override string Command => "df -Pk";

        public override List<HardDiskEntry> Parse(string commandOutput)
        {
            return hardDiskParser.ParseHardDisks(commandOutput);
        }
    }

    public class HardDisksWithDflCommand : UnixCommand<List<HardDiskEntry>>
    {
        private readonly IHardDiskParser hardDiskParser;

        public HardDisksWithDflCommand(ICommonCommandsValidator commonCommandsValidator, IHardDiskParser hardDiskParser, ILogger<HardDisksWithDflCommand> logger)
            : base(logger, commonCommandsValidator)
        {
            this.hardDiskParser = hardDiskParser;
        }

        /// <summary>
        /// -l limits the listing to local filesystems, and -P keeps the POSIX layout.
        /// </summary>
        public override string Command => "df -Pl";

        public override List<HardDiskEntry> Parse(string commandOutput)
        {
            return hardDiskParser.ParseHardDisks(commandOutput);
        }
    }

    public class PhysicalHardDisksWithLsblkCommand : UnixCommand<List<PhysicalHardDiskEntry>>
    {
        public PhysicalHardDisksWithLsblkCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<PhysicalHardDisksWithLsblkCommand> logger)
            : base(logger, commonCommandsValidator)
        {
        }

        /// <summary>
        /// -J prints JSON, -d lists whole devices without their partitions, -O includes every
        /// column and -b reports sizes in bytes.
        /// </summary>
        public override string Command => "lsblk -JdOb";

        public override List<PhysicalHardDiskEntry> Parse(string commandOutput)
        {
            // A literal JSON null deserializes to null and gives an empty list; malformed JSON
            // makes Deserialize throw, and nothing here catches it.
            var blockDevices = JsonSerializer.Deserialize<BlockDeviceDto>(commandOutput);
            if (blockDevices == null)
            {
                return new List<PhysicalHardDiskEntry>();
            }

            return ParseBlockDevices(blockDevices);
        }

        private static List<PhysicalHardDiskEntry> ParseBlockDevices(BlockDeviceDto blockDevices)
        {
            var result = new List<PhysicalHardDiskEntry>();
            // Only devices whose type equals disk exactly, case-sensitive, are kept, so other
            // lsblk types such as loop or rom are skipped.
            foreach (var device in blockDevices.BlockDevices.Where(blockDevice => blockDevice.Type == "disk"))
            {
                var entry = ParseEntry(device);
                result.Add(entry);
            }

            return result;
        }

        private static PhysicalHardDiskEntry ParseEntry(BlockDevice device)
        {
            // String fields are trimmed, and a null stays null through the ?. operator; Size and
            // Hotplug are copied as they come.
            return new PhysicalHardDiskEntry
            {
                Name = device.Name?.Trim(),
                Size = device.Size,
                State = device.State?.Trim(),
                Hctl = device.Hctl?.Trim(),
                MajMin = device.MajMin?.Trim(),
                Hotplug = device.Hotplug,
                Model = device.Model?.Trim(),
                Serial = device.Serial?.Trim(),
                Vendor = device.Vendor?.Trim(),
                Rev = device.Rev?.Trim(),
            };
        }
    }
}
