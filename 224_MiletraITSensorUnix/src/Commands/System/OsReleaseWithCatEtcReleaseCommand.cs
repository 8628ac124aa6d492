using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;
using System.Linq;

namespace Miletra.IT.Sensor.Unix.Commands.System;
/// <summary>
/// Represents a command to retrieve OS release information from the /etc/release file on Unix systems.
/// </summary>
/// <remarks>
/// This command's output should be parsed to hopefully obtain the OS release information.
/// The output can be in different formats, such as: "NAME={ubuntu}, VERSION_ID={22.04}" | "Ubuntu {22.04.4} LTS"
/// </remarks>
public class OsReleaseWithCatEtcReleaseCommand(Interfaces.Validators.ICommonCommandsValidator commonCommandsValidator, ILogger<OsReleaseWithCatEtcReleaseCommand> logger)
    : UnixCommand<string>(logger, commonCommandsValidator)
{
    /// <summary>
    /// The glob can match several release files; their contents arrive joined into one text.
    /// </summary>
    public override string Command => "cat /etc/*-release";

    public override string Parse(string commandOutput)
    {
        var splitOutput = commandOutput.Split('\n');
        // Only lines that begin with the key are searched, so VERSION_ID and PRETTY_NAME lines
        // don't answer for ID and NAME.
        var id = ParsingUtility.FindValue(splitOutput.Where(l => l.StartsWith("ID=")), "ID=", '=')?.Trim('"');
        
        if (string.IsNullOrWhiteSpace(id))
        {
            id = ParsingUtility.FindValue(splitOutput.Where(l => l.StartsWith("NAME=")), "NAME=", '=')?.Trim('"');
        }
        
        if (string.IsNullOrWhiteSpace(id))
        {
            // Fallback for free-text files: the first non-blank line that contains a letter.
            id = splitOutput.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x) && x.Any(char.IsLetter));
        }

        if (string.IsNullOrWhiteSpace(id))
        {
            id = splitOutput.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x));
        }

        // A name that already contains a digit is treated as including its version, so no second
        // version is appended.
        if (HasValueInVersion(id))
        {
            return id;
        }
        var versionId = ParsingUtility.FindValue(splitOutput, "VERSION_ID=", '=')?.Trim('"');
        
        if (string.IsNullOrWhiteSpace(versionId))
        {
            versionId = ParsingUtility.FindValue(splitOutput, "VERSION=", '=')?.Trim('"');
        }
        
        // Trim removes the space left behind when no version was found.
        return (id + " " + versionId).Trim();
    }

    private static bool HasValueInVersion(string? id)
    {
        if (string.IsNullOrWhiteSpace(id))
        {
            return false;
        }

        return id.Any(char.IsDigit);
    }
}
