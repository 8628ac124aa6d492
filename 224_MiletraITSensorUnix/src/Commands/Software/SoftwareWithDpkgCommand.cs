/*
 * Turns a table of installed packages into SoftwareEntry objects, keeping only rows whose status
 * abbreviation starts with 'i'. Parse finds the line starting with '+', derives column start
 * positions from it, reads the column names from the line above, and passes the remaining lines to
 * ParseSoftwareEntries. That method cuts each line at the same positions into a DataTable row.
 * GetSoftwareEntry then maps the named columns of each kept row onto a SoftwareEntry with Debian
 * data points. Lines that cannot be cut or mapped are logged as warnings and skipped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Constants.ParsingObjectKeys;
using Miletra.IT.Sensor.Unix.Exceptions;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Software;

public class SoftwareWithDpkgCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<SoftwareWithDpkgCommand> logger) : UnixCommand<List<SoftwareEntry>>(logger, commonCommandsValidator)
{
    public override string Command => "dpkg-query -W -f='${binary:Package}|${Status}|${Source}|${Version}|${source:Version}|${db:Status-Abbrev}'";

    public override List<SoftwareEntry> Parse(string commandOutput)
    {
        var lines = commandOutput.Split('\n').ToList();
        // Blank lines are removed first, so the separator search and the "line above" lookup count
        // only lines with text.
        lines.RemoveAll(string.IsNullOrWhiteSpace);
        
        int headerStartIndex = -1;

        // Find the index of the separator line below the column names
        do
        {
            // The header must sit directly above a line starting with '+'. A separator at index 0,
            // or no such line at all, makes the list indexing below throw.
            headerStartIndex++;
        } while (headerStartIndex < lines.Count && !lines[headerStartIndex].StartsWith('+'));

        string separatorLine = lines[headerStartIndex];

        // Find the start indexes of the columns
        var columnIndexes = new List<int> {0};
        // Column 0 always starts at position 0. Each further column starts at a position that
        // ParsingUtility.AllIndexesOf reports for "++-" in the separator line.
        columnIndexes.AddRange(ParsingUtility.AllIndexesOf(separatorLine, "++-"));

        // The line before the separator line holds the names of the columns
        List<string> columnNames = ParseColumnNames(lines[headerStartIndex - 1], columnIndexes);

        return ParseSoftwareEntries(columnIndexes, columnNames, lines.Skip(headerStartIndex + 1).ToList());
    }

    /// <summary>
    /// Cuts a line into trimmed pieces, each running from one start position to the next, and the
    /// last one to the end of the line. Starts [0, 5, 12] on a 20-character line give characters
    /// 0–4, 5–11 and 12–19. The method is reused for data rows, where Substring throws if a line is
    /// shorter than a start position.
    /// </summary>
    private static List<string> ParseColumnNames(string headerLine, List<int> columnIndexes)
    {
        // Find the names of the columns
        var columnValues = new List<string>();

        for (var i = 0; i < columnIndexes.Count; i++)
        {
            int startIndex = columnIndexes[i];
            int endIndex = i < columnIndexes.Count - 1 ? columnIndexes[i + 1] : headerLine.Length;

            columnValues.Add(headerLine.Substring(startIndex, endIndex - startIndex).Trim());
        }

        return columnValues;
    }

    /// <summary>
    /// All rows go into a DataTable whose columns carry the header names, so later lookups go by
    /// column name rather than by position.
    /// </summary>
    private List<SoftwareEntry> ParseSoftwareEntries(List<int> columnIndexes, List<string> columnNames, List<string> lines)
    {
        // Use a Datatable to extract the 'Package' values and advanced package specific installation values
        const string dpkgStatusAbbrevkey = DebianDataPointsKeyName.DpkgStatusAbbrev;
        List<SoftwareEntry> softwareEntries = [];

        var softwareTable = new DataTable();
        softwareTable.Columns.AddRange(columnNames.Select(x => new DataColumn(x)).ToArray());

        // rows
        foreach (string line in lines)
        {
            try
            {
                List<string> items = ParseColumnNames(line, columnIndexes);
                // Each row gets one value per column because it is cut with the same positions as
                // the header. A row that throws while being cut is only logged.
                softwareTable.Rows.Add(items.Cast<object>().ToArray());
            }
            catch (Exception ex)
            {
                Logger.LogWarning(ex, "Failed to parse line: {Line}", line);
            }
        }

        foreach (DataRow entry in softwareTable.Rows)
        {
            // Indexing a missing status column throws and is logged. An empty status gives
            // FirstOrDefault '\0', so that row is skipped like one that is not installed.
            try
            {
                // If the Status is not installed, we don't need to add this entry
                if (((string)entry[dpkgStatusAbbrevkey]).FirstOrDefault() != 'i') continue;

                var softwareEntry = GetSoftwareEntry(entry);
                softwareEntry.Type = SoftwareType.Package;

                softwareEntries.Add(softwareEntry);
            }
            catch (Exception ex)
            {
                Logger.LogWarning(ex, "Failed to parse software entry");
            }
        }

        return softwareEntries;

    }

    /// <summary>
    /// Each field is set only when its column exists, so names absent from the header leave the
    /// entry's defaults. The column named by DebianDataPointsKeyName.SourceVersion fills both
    /// Version and DebianDataPoints.SourceVersion.
    /// </summary>
    private static SoftwareEntry GetSoftwareEntry(DataRow row)
    {
        const string nameKey = "Binary-Package";
        const string versionKey = DebianDataPointsKeyName.SourceVersion;
        const string descriptionKey = "Description";
        const string architectureKey = "Architecture";
        const string dpkgStatusAbbrevKey = DebianDataPointsKeyName.DpkgStatusAbbrev;

        var softwareEntry = new SoftwareEntry
        {
            DebianDataPoints = new DebianBasedSoftwareDataPoints()
        };

        if (row.Table.Columns.Contains(nameKey)) softwareEntry.Name = (string)row[nameKey];
        if (row.Table.Columns.Contains(versionKey))
        {
            softwareEntry.Version = (string)row[versionKey];
            softwareEntry.DebianDataPoints.SourceVersion = softwareEntry.Version;
        }

        if (row.Table.Columns.Contains(descriptionKey)) softwareEntry.Description = (string)row[descriptionKey];
        if (row.Table.Columns.Contains(architectureKey)) softwareEntry.Architecture = (string)row[architectureKey];
        if (row.Table.Columns.Contains(dpkgStatusAbbrevKey))
        {
            string dpkgStatusAbbrev = (string)row[dpkgStatusAbbrevKey];
            // Status abbreviations of two characters or fewer get one trailing space, so "ii"
            // becomes "ii ".
            if (dpkgStatusAbbrev.Length <= 2) dpkgStatusAbbrev += ' ';
            softwareEntry.DebianDataPoints.DpkgStatusAbbrev = dpkgStatusAbbrev;
        }

        // Add binary package name
        if (!string.IsNullOrWhiteSpace(softwareEntry.Name) && !string.IsNullOrWhiteSpace(softwareEntry.Architecture))
        {
            // A name that already ends in ':' plus the architecture is kept as is, as with
            // "libc6:amd64" and "amd64". Otherwise the suffix is added, so "bash" with "amd64"
            // becomes "bash:amd64". When the name or the architecture is blank, the name is used
            // unchanged.
            if (softwareEntry.Name.EndsWith($":{softwareEntry.Architecture}"))
                softwareEntry.DebianDataPoints.BinaryPackageName = softwareEntry.Name;
            else softwareEntry.DebianDataPoints.BinaryPackageName = $"{softwareEntry.Name}:{softwareEntry.Architecture}";
        }
        else softwareEntry.DebianDataPoints.BinaryPackageName = softwareEntry.Name;

        // Add source package name
        if (softwareEntry.Name.EndsWith($":{softwareEntry.Architecture}"))
            softwareEntry.DebianDataPoints.SourcePackageName = softwareEntry.Name.Substring(0, softwareEntry.Name.LastIndexOf(':'));
        else softwareEntry.DebianDataPoints.SourcePackageName = softwareEntry.Name;

        // The source package name above cuts at the last ':' only when the name ends with ':' plus
        // the architecture, so "libc6:amd64" gives "libc6". Otherwise it is the name itself.
        return softwareEntry;
    }
}
