/*
 * Turns a disk usage table in text form into HardDiskEntry objects. It picks a parser by whether
 * the text contains "Mounted on" anywhere, ignoring case. GetLines prepares the lines for either
 * path. The AIX path splits each line on spaces and scales the size, used and available columns by
 * 1024*1024. The other path peels columns off the right end of each line, starting from the '%'
 * sign. It joins a filesystem name printed alone on one line with the figures on the following
 * line.
 */
using System.Globalization;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Parsers;

namespace Miletra.IT.Sensor.Unix.Parsers;

public class HardDiskParser : IHardDiskParser
{
    public List<HardDiskEntry> ParseHardDisks(string commandResult)
    {
        var isAixOperatingSystemFileSystem = commandResult
            .Contains("Mounted on", StringComparison.CurrentCultureIgnoreCase);
        var lines = GetLines(commandResult, isAixOperatingSystemFileSystem);
        if (isAixOperatingSystemFileSystem)
            return ParseAixHardDisks(lines);

        return ParseLinesToObjects(lines);
    }

    /// <summary>
    /// used for the Operating systems different from AIX
    /// </summary>
    private static List<HardDiskEntry> ParseLinesToObjects(List<string> lines)
    {
        var hardDiskEntries = new List<HardDiskEntry>();
        // These two carry a name from a line without '%' over to the next line that has one, for
        // rows printed across two lines.
        var addFileSystem = false;
        var fileSystem = string.Empty;
        foreach (var line in lines)
        {
            var hardDiskEntry = new HardDiskEntry();

            var indexMountedOnMac = line.IndexOf('%');

            if (indexMountedOnMac == -1)
            {
                addFileSystem = true;
                fileSystem = line;
            }
            else
            {
                string substringPercentage;
                // The first '%' ends the use column; the mount point starts two characters later.
                var mountedOnSubstring = line[(indexMountedOnMac + 2)..];

                hardDiskEntry.MountedOn = mountedOnSubstring.Substring(0, mountedOnSubstring.Length).Trim();

                // Example: for "/dev/sda1 100G 40G 60G 40% /" the mount is "/" and this leaves
                // "/dev/sda1 100G 40G 60G 40%". The steps below then take "40%", "60G", "40G" and
                // "100G", and "/dev/sda1" remains as the filesystem.
                var withoutMountedOn = line.Remove(indexMountedOnMac + 1);
                int indexPercentage;

                // LastIndexOf(' ') finds the space before the last column, Substring to the end
                // plus Trim takes that column, and the following Remove drops it, so each step
                // peels one column from the right.
                hardDiskEntry.Percentage = withoutMountedOn.Substring(indexPercentage = withoutMountedOn.LastIndexOf(' '),
                    (substringPercentage = withoutMountedOn).Length - indexPercentage).Trim();
                withoutMountedOn = withoutMountedOn.Remove(withoutMountedOn.LastIndexOf(' ')).Trim();
                int indexAvailable;
                hardDiskEntry.Available =
                    withoutMountedOn.Substring(indexAvailable = withoutMountedOn.LastIndexOf(' '),
                        (substringPercentage = withoutMountedOn).Length - indexAvailable).Trim();
                withoutMountedOn = withoutMountedOn.Remove(withoutMountedOn.LastIndexOf(' ')).Trim();
                int indexUsed;
                hardDiskEntry.Used = withoutMountedOn.Substring(indexUsed = withoutMountedOn.LastIndexOf(' '),
                    (substringPercentage = withoutMountedOn).Length - indexUsed).Trim();
                withoutMountedOn = withoutMountedOn.Remove(withoutMountedOn.LastIndexOf(' ')).Trim();

                // On a continuation line only the size is left after the three columns are
                // removed. It becomes Size, and the remembered name becomes Filesystem.
                if (addFileSystem)
                {
                    addFileSystem = false;
                    hardDiskEntry.Size =
                        withoutMountedOn;
                    hardDiskEntry.Filesystem = fileSystem;
                    fileSystem = string.Empty;
                }
                else
                {
                    int indexSize;
                    hardDiskEntry.Size =
                        withoutMountedOn.Substring(indexSize = withoutMountedOn.LastIndexOf(' '),
                            (substringPercentage = withoutMountedOn).Length - indexSize).Trim();
                    withoutMountedOn = withoutMountedOn.Remove(withoutMountedOn.LastIndexOf(' ')).Trim();

                    hardDiskEntry.Filesystem = withoutMountedOn;
                }

                hardDiskEntries.Add(hardDiskEntry);
            }
        }

        return hardDiskEntries;
    }

    /// <summary>
    /// Used only for the Operating systems AIX
    /// </summary>
    private static List<HardDiskEntry> ParseAixHardDisks(List<string> lines)
    {
        var hardDiskEntries = new List<HardDiskEntry>();

        foreach (var line in lines)
        {
            hardDiskEntries.Add(ParseAixLine(line));
        }

        return hardDiskEntries;
    }

    /// <summary>
    /// Used only for the Operating systems AIX
    /// </summary>
    private static HardDiskEntry ParseAixLine(string line)
    {
        var hardDiskEntry = new HardDiskEntry();

        var lineSplit = line.Split(' ')
            .Where(x => !string.IsNullOrEmpty(x))
            .ToList();
        var addIndexIfFound = 0;
        // A first piece containing ':' is joined with the next piece as the filesystem name, and
        // addIndexIfFound shifts every later column right by one.
        if (lineSplit[0].Contains(':'))
        {
            addIndexIfFound = 1;
            hardDiskEntry.Filesystem = lineSplit[0] + ' ' + lineSplit[1];
        }
        else
        {
            hardDiskEntry.Filesystem = lineSplit[0] ?? string.Empty;
        }

        float sizeFloat;
        float usedFloat;
        float availableFloat;

        // Columns that don't parse stay 0; parsed values are multiplied by 1024*1024, so 2.50
        // becomes 2621440.
        if (float.TryParse(lineSplit[1 + addIndexIfFound] ?? string.Empty, out sizeFloat))
        {
            sizeFloat = sizeFloat * 1024 * 1024;
        }

        if (float.TryParse(lineSplit[2 + addIndexIfFound] ?? string.Empty, out usedFloat))
        {
            usedFloat = usedFloat * 1024 * 1024;
        }

        if (float.TryParse(lineSplit[3 + addIndexIfFound] ?? string.Empty, out availableFloat))
        {
            availableFloat = availableFloat * 1024 * 1024;
        }

        // Invariant culture gives a decimal point, never a comma.
        hardDiskEntry.Size = sizeFloat.ToString(CultureInfo.InvariantCulture);
        hardDiskEntry.Used = usedFloat.ToString( CultureInfo.InvariantCulture);
        hardDiskEntry.Available = availableFloat.ToString( CultureInfo.InvariantCulture);
        hardDiskEntry.Percentage = lineSplit[4 + addIndexIfFound] ?? string.Empty;

        return hardDiskEntry;
    }

    private static List<string> GetLines(string commandResult, bool isAixOperatingSystemFileSystem)
    {
        var lines = commandResult
            .Split('\n')
            .ToList();

        if (isAixOperatingSystemFileSystem)
        {
            lines = lines
                .Where(x => !string.IsNullOrEmpty(x))
                .ToList();
        }
        else
        {
            // The first line, the header, is dropped. Split always returns at least one element,
            // so RemoveAt(0) works even on empty input. Remove deletes only the first empty
            // string, such as the one a trailing newline leaves.
            lines.RemoveAt(0);
            lines.Remove(string.Empty);
        }

        return lines;
    }
}
