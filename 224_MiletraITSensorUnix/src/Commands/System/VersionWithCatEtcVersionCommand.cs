/*
 * Reads every /etc file whose name ends in "version" and returns the trimmed text, provided it
 * passes a pattern check.
 */
using Miletra.IT.Sensor.Unix.Commands.Shared;
using Microsoft.Extensions.Logging;
using System;
using System.Text.RegularExpressions;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;

namespace Miletra.IT.Sensor.Unix.Commands.System
{
    public class VersionWithCatEtcVersionCommand : UnixCommand<string>
    {
        public VersionWithCatEtcVersionCommand(ILogger<VersionWithCatEtcVersionCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
        {
        }

        public override string Command => $"cat /etc/*version";

        public override string Parse(string commandOutput)
        {
            // Output that does not match the pattern gives null. A match that runs past the
            // three-second timeout throws, and ExecuteCommand catches that and returns the default
            // result.
            if (!Regex.IsMatch(commandOutput, "Regex to prevent failing outputs, e.g. Server error text", RegexOptions.None, TimeSpan.FromSeconds(3))) return null;
            return commandOutput.Trim();
        }
    }
}
