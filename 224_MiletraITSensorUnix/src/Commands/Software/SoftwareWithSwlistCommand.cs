/*
 * Runs swlist, keeps its space-indented lines cut down to their first three fields, and maps each
 * piece of output into a SoftwareEntry with name, version and description. Pieces that are blank
 * or start with '#', that have fewer than three parts, or that have an empty name are dropped; an
 * exception in one piece is logged and the rest are still parsed.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;
using System.Text.RegularExpressions;

namespace Miletra.IT.Sensor.Unix.Commands.Software;

public class SoftwareWithSwlistCommand(ILogger<SoftwareWithSwlistCommand> logger, Interfaces.Validators.ICommonCommandsValidator commonCommandsValidator):UnixCommand<List<SoftwareEntry>>(logger, commonCommandsValidator)
{
    private static readonly char[] separators = [' ', '\t'];

    public override string Command => "swlist | grep '^ ' | awk '{print $1,$2,$3}'";

    public override List<SoftwareEntry> Parse(string commandOutput)
    {
        List<SoftwareEntry> outputItems = [];
        
        // The lookahead is zero-width, so the split happens before each newline that is followed
        // by whitespace and no text is removed; Trim then strips the leading whitespace.
        foreach (string item in Regex.Split(commandOutput, @"(?=\n\s+)", RegexOptions.None, TimeSpan.FromSeconds(3)).ToList())
        {
            string line = item.Trim();
            if (!line.StartsWith('#') && !string.IsNullOrWhiteSpace(line))
            {
                try
                {
                    // With a count of 3, the third part keeps everything after the second
                    // separator, spaces included.
                    string[] parts = line.Split(separators, 3, StringSplitOptions.RemoveEmptyEntries);

                    if (parts.Length < 3)
                    {
                        continue;
                    }

                
                    var entry = new SoftwareEntry
                    {
                        Name = parts[0],
                        Version = parts[1],
                        Description = parts[2],
                        Type = SoftwareType.Software 
                    };
                
                    if (!string.IsNullOrWhiteSpace(entry.Name))
                    {
                        outputItems.Add(entry);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogWarning(ex, "Error while parsing item: {Item}", item);
                }
            }
        }

        return outputItems;
    }
}
