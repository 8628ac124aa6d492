/*
 * Finds the first lshal line that contains both the given text and SubVendor, and returns the
 * double-quoted value from its last field without trailing newlines.
 */
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Sound;

public class SoundCardVendorWithHalGetPropertyCommand(ILogger<SoundCardVendorWithHalGetPropertyCommand> logger, ICommonCommandsValidator commonCommandsValidator)
    : UnixCommand<string>(logger, commonCommandsValidator)
{
    /// <summary>
    /// \K in grep -oP drops the opening quote from the match, so only the text inside the quotes is
    /// printed.
    /// </summary>
    public override string CommandBuilder(params string[] parameters) => "lshal -t | grep '" + parameters.First().Replace("'", "'\\''") + "' | grep \"SubVendor\"| uniq | head -1 | awk '{print $NF}' | grep -oP '\"\\K[^\"]*(?=\")'";

    public override string Parse(string commandOutput) => commandOutput.TrimEnd('\n');
}
