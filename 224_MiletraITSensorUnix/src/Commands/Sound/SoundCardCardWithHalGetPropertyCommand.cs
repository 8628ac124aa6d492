/*
 * Builds an lshal pipeline that finds the first pci-subsystem line matching the given text and
 * returns the double-quoted value in its last field, with trailing newlines removed.
 */
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Sound;

public class SoundCardCardWithHalGetPropertyCommand(ILogger<SoundCardCardWithHalGetPropertyCommand> logger, ICommonCommandsValidator commonCommandsValidator) : UnixCommand<string>(logger, commonCommandsValidator)
{
    /// <summary>
    /// Each ' becomes '\'' so the text stays inside grep's single-quoted pattern.
    /// </summary>
    public override string CommandBuilder(params string[] parameters) => "lshal -t | grep '" + parameters.First().Replace("'", "'\\''") + "' | grep \"info.subsystem = \\\"pci\\\"\" | uniq | head -1 | awk '{print $NF}' | grep -oP '\"\\K[^\"]*(?=\")'";

    public override string Parse(string commandOutput) => commandOutput.TrimEnd('\n');
}
