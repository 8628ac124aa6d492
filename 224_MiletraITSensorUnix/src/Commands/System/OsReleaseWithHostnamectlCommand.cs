/*
 * Gets an OS name from the Operating System line of hostnamectl output and, when that name holds
 * no digit, tries to add a version taken from a Kernel value.
 */
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.System;

public class OsReleaseWithHostnamectlCommand(Interfaces.Validators.ICommonCommandsValidator commonCommandsValidator, ILogger<OsReleaseWithHostnamectlCommand> logger)
    : UnixCommand<string>(logger, commonCommandsValidator)
{
    public override string Command => "hostnamectl | grep \"Operating\"";

    public override string Parse(string commandOutput)
    {
        var splitOutput = commandOutput.Split('\n');
        var id = ParsingUtility.FindValue(splitOutput, "Operating System:")?.Trim();
        
        // A digit is taken as a sign that the name already carries a version; for example, 'Ubuntu
        // 22.04.4 LTS' is returned as is.
        if(HasValueInVersion(id))
        {
            return id;
        }

        var versionId = ParsingUtility.FindValue(splitOutput, "Kernel:")?.Trim('"');
        
        // With no Kernel value the name is returned alone, and that name may be null.
        if (string.IsNullOrWhiteSpace(versionId))
        {
            return id;
        }
        var versionIdReduced = ParserVersion(versionId);
        return (id + " " + versionIdReduced).Trim();
    }

    private static bool HasValueInVersion(string? id)
    {
        if (string.IsNullOrWhiteSpace(id))
        {
            return false;
        }

        return id.Any(char.IsDigit);
    }
    
    /// <summary>
    /// Returns the fifth ':'-separated piece only when there are more than five pieces and none is
    /// blank, so 'a:b:c:d:e:f' gives 'e'; otherwise it returns an empty string, which the final
    /// Trim removes.
    /// </summary>
    private static string ParserVersion(string version)
    {
        string[] versionArray = version.Split(':');
        if(!versionArray.Any(string.IsNullOrWhiteSpace) && versionArray.Length > 5)
        {
            return versionArray[4];
        }

        return string.Empty;
    }
}
