/*
 * Reads the column-aligned table printed by snap list and turns each row into a Snap-typed
 * SoftwareEntry. Parse takes the first line as the header and uses a regex to find where the Name,
 * Version and Publisher columns start and how wide each is. It then cuts those same character
 * ranges out of every later row. The header lookup runs outside the per-row try block, so a header
 * problem makes Parse throw, while a bad row is only logged.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Software;

public class SoftwareWithSnapCommand(Interfaces.Validators.ICommonCommandsValidator commonCommandsValidator, ILogger<SoftwareWithSnapCommand> logger)
    : UnixCommand<List<SoftwareEntry>>(logger, commonCommandsValidator)
{
    public override string Command => @"snap list | sort";

    public override List<SoftwareEntry> Parse(string commandOutput)
    {
        const string applicationKey = "Name";
        const string versionKey = "Version";
        const string developerKey = "Publisher";
        
        var output = new List<SoftwareEntry>();
        
        // Trimming newlines first keeps a trailing newline from producing an empty last row.
        var result = commandOutput.Trim('\n').Split('\n').ToList();

        if (result.Count > 0)
        {
            var firstLine = result.First();
            
            // Each match is a header word plus the spaces after it, so its Index is the column
            // start and its Length is the column width; for example, 'Name    Version' gives Name
            // at 0 with width 8 and Version at 8.
            var headerRegex = new Regex(@"\b\S+ *\b", RegexOptions.None, TimeSpan.FromSeconds(3));
            var matches = headerRegex.Matches(firstLine).ToList();
            
            // Single throws InvalidOperationException if no header word contains the key, or if
            // more than one does.
            var indexVersion = matches.Select((x, index) => new { Index = x.Index, Value = x.Value, ValueIndex = index })
                .Single(x => x.Value.Trim().Contains(versionKey, StringComparison.InvariantCultureIgnoreCase));
            
            var indexApplication = matches.Select((x, index) => new { Index = x.Index, Value = x.Value, ValueIndex = index })
                .Single(x => x.Value.Trim().Contains(applicationKey, StringComparison.InvariantCultureIgnoreCase));
            
            var indexAuthor = matches.Select((x, index) => new { Index = x.Index, Value = x.Value, ValueIndex = index })
                .Single(x => x.Value.Trim().Contains(developerKey, StringComparison.InvariantCultureIgnoreCase));
            
            result.RemoveAt(0);

            foreach (var line in result)
            {
                try
                {
                    // The Substring length works out to the header match length; a row shorter
                    // than start plus width makes Substring throw, which the catch logs before
                    // moving on.
                    var item = new SoftwareEntry
                    {
                        Name = line.Substring(indexApplication.Index, indexApplication.Index + matches[indexApplication.ValueIndex].Value.Length - indexApplication.Index).Trim(),
                        SoftwarePublisher =
                            line.Substring(indexAuthor.Index, indexAuthor.Index + matches[indexAuthor.ValueIndex].Value.Length - indexAuthor.Index)
                                .Trim().TrimEnd('*'),
                        Version = line.Substring(indexVersion.Index, indexVersion.Index + matches[indexVersion.ValueIndex].Value.Length - indexVersion.Index)
                            .Trim(),
                    };
                    // A trailing asterisk is trimmed from the publisher value above.
                    item.Type = SoftwareType.Snap;
                    output.Add(item);
                }
                catch(Exception ex)
                {
                    Logger.LogWarning(ex, "Error while parsing item: {Item}", line);
                }
            }
        }

        return output;
    }
}
