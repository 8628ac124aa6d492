using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.System;

public class SerialWithUsrSbinEepromCommand(ILogger<SerialWithUsrSbinEepromCommand> logger, Interfaces.Validators.ICommonCommandsValidator commonCommandsValidator)
    : UnixCommand<string>(logger, commonCommandsValidator)
{
    public override string Command => "/usr/sbin/eeprom | grep ^ssn";

    public override string Parse(string commandOutput)
    {
        var sentence = ParsingUtility.RemoveJunk(commandOutput.Replace("ssn:", string.Empty).Replace("ssn?", string.Empty));
        const int moreVerboseValueLength = 19;
        var copyrightIndex = sentence.IndexOf("Copyright (C)", StringComparison.Ordinal);
        // The marker must come after index 0; the index then moves 19 characters past the marker's
        // start, which is 6 beyond the 13-character marker, and a result past the end of the text
        // makes the range slice throw.
        if (!string.IsNullOrEmpty(sentence) && copyrightIndex > 0)
        {
            copyrightIndex += moreVerboseValueLength;
            var extract = sentence[copyrightIndex..];
            if (!string.IsNullOrEmpty(extract))
            {
                return ParsingUtility.RemoveJunk(extract);
            }
        }

        return null;
    }
}
