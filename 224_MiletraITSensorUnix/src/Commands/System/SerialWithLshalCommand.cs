/*
 * Runs an lshal pipeline aimed at a serial number and cuts a value out of the output between a
 * Serial Number: label and an (info. marker.
 */
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.System;

public class SerialWithLshalCommand(ILogger<SerialWithLshalCommand> logger, Interfaces.Validators.ICommonCommandsValidator commonCommandsValidator)
    : UnixCommand<string>(logger, commonCommandsValidator)
{
    public override string Command => "lshal -t | grep 'Serial Number: ' -A 3 | awk 'NR==2{print}' | grep -oP '\"\\K[^\"]*(?=\")'";

    public override string Parse(string commandOutput)
    {
        // If the label is missing, the start index is -1 + 3 = 2, which the startIndex > 2 test
        // rejects; otherwise the text ends just before (info., and Parse returns null when that
        // marker doesn't follow the start.
        var startIndex  = commandOutput.IndexOf("Serial Number: ", StringComparison.InvariantCultureIgnoreCase) + 3;
        
        var endLineIndex = commandOutput.IndexOf("(info.", StringComparison.InvariantCultureIgnoreCase);

        return startIndex > 2 && endLineIndex > startIndex 
            ? commandOutput.Substring(startIndex, endLineIndex - startIndex).Trim()
            : null;
    }
}
