using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using ByteSizeLib;
using System;
using System.Linq;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Volumes;

/// <summary>
/// IT - Sensor.Unix - Command that gets the size by Megabytes of a given volume (using HAL get-property).
/// </summary>
public class VolumeSizeWithHalGetPropertyCommand : UnixCommand<double>
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="logger"></param>
    /// <param name="commonCommandsValidator"></param>
    public VolumeSizeWithHalGetPropertyCommand(ILogger<VolumeSizeWithHalGetPropertyCommand> logger, ICommonCommandsValidator commonCommandsValidator)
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
        return "hal-get-property --udi " + parameters.First() + " --key volume.size 2";
    }

    public override double Parse(string commandOutput)
    {
        // Converts a byte count to megabytes with ByteSize; empty or non-numeric output throws,
        // and Double.Parse follows the current culture.
        return ByteSize.FromBytes(Double.Parse(commandOutput.TrimEnd('\n'))).MegaBytes;
    }
}
