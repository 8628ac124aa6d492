using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using System;
using System.Linq;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Volumes;

/// <summary>
/// IT - Sensor.Unix - Command that gets the filesystem type for a given volume (using HAL get-property).
/// </summary>
public class VolumeTypeWithHalGetPropertyCommand : UnixCommand<string>
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="logger"></param>
    /// <param name="commonCommandsValidator"></param>
    public VolumeTypeWithHalGetPropertyCommand(ILogger<VolumeTypeWithHalGetPropertyCommand> logger, ICommonCommandsValidator commonCommandsValidator)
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
        return "hal-get-property --udi " + parameters.First() + " --key volume.fstype 2";
    }

    /// <summary>
    /// Parse
    /// </summary>
    /// <param name="commandOutput"></param>
    /// <returns></returns>
    public override string Parse(string commandOutput)
    {
        // Only trailing newlines are removed; a volume with no filesystem can yield an empty
        // string.
        return commandOutput.TrimEnd('\n');
    }
}
