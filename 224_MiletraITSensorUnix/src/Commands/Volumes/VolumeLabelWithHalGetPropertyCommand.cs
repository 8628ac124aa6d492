using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using System;
using System.Linq;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Volumes;

/// <summary>
/// IT - Sensor.Unix - Command that gets the filesystem label for a given volume (using HAL get-property).
/// </summary>
public class VolumeLabelWithHalGetPropertyCommand : UnixCommand<string>
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="logger"></param>
    /// <param name="commonCommandsValidator"></param>
    public VolumeLabelWithHalGetPropertyCommand(ILogger<VolumeLabelWithHalGetPropertyCommand> logger, ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
    }

    /// <summary>
    /// CommandBuilder
    /// </summary>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public override string CommandBuilder(params string[] parameters)
    {
        // The first parameter is used as the HAL UDI and is concatenated unquoted; an empty array
        // makes First() throw.
        return "hal-get-property --udi " + parameters.First() + " --key volume.label 2";
    }

    /// <summary>
    /// Parse
    /// </summary>
    /// <param name="commandOutput"></param>
    /// <returns></returns>
    public override string Parse(string commandOutput)
    {
        // Only trailing newlines are removed; an empty output gives an empty label.
        return commandOutput.TrimEnd('\n');
    }
}
