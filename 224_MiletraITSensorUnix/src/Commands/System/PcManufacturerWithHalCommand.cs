/*
 * Finds the first lshal line that contains the given text and SubVendor, and returns the
 * double-quoted value in its last field with trailing newlines trimmed.
 */
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;
using System.Linq;

namespace Miletra.IT.Sensor.Unix.Commands.System;

public class PcManufacturerWithHalCommand(ILogger<PcManufacturerWithHalCommand> logger, ICommonCommandsValidator commonCommandsValidator)
    : UnixCommand<string>(logger, commonCommandsValidator)
{
    /// <summary>
    /// Quotes in the parameter become '\'' so it stays inside grep's single-quoted pattern; with no
    /// parameter, First throws.
    /// </summary>
    public override string CommandBuilder(params string[] parameters) => "lshal -t | grep '" + parameters.First().Replace("'", "'\\''") + "' | grep \"SubVendor\"| uniq | head -1 | awk '{print $NF}' | grep -oP '\"\\K[^\"]*(?=\")'";

    public override string Parse(string commandOutput) => commandOutput.TrimEnd('\n');
}
