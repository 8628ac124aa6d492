/*
 * Filters lshal lines by the given text and the pci subsystem, keeps the first one, takes its
 * sixth '/'-separated field, and returns the double-quoted text from that field's last word.
 */
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Sound;

public class SoundCardParentWithHalGetPropertyCommand(ILogger<SoundCardParentWithHalGetPropertyCommand> logger, ICommonCommandsValidator commonCommandsValidator)
    : UnixCommand<string>(logger, commonCommandsValidator)
{
    public override string CommandBuilder(params string[] parameters) => "lshal -t | grep '" + parameters.First().Replace("'", "'\\''") + "' | grep \"info.subsystem = \\\"pci\\\"\" | uniq | head -1 | cut -d '/' -f 6 | head -1 | awk '{print $NF}' | grep -oP '\"\\K[^\"]*(?=\")'";

    public override string Parse(string commandOutput) => commandOutput.TrimEnd('\n');
}
