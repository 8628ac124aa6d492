using Miletra.IT.Sensor.Unix.Interfaces.Parsers.Common;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace Miletra.IT.Sensor.Unix.Commands.Volumes;

/// <summary>
/// IT - Sensor.Unix - Command that gets a collection of volume names (using HAL find-by-property).
/// </summary>
public class VolumeNamesWithHalFindByPropertyCommand : UnixCommand<List<string>>
{
    /// <summary>
    /// Shared HAL parser that turns find-by-property output into a list of UDIs.
    /// </summary>
    private readonly IHalCommandParsersCommon _halCommandParsersCommon;
    
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="halCommandParsersCommon"></param>
    /// <param name="logger"></param>
    /// <param name="commonCommandsValidator"></param>
    public VolumeNamesWithHalFindByPropertyCommand(IHalCommandParsersCommon halCommandParsersCommon, ILogger<VolumeNamesWithHalFindByPropertyCommand> logger, ICommonCommandsValidator commonCommandsValidator)
        : base(logger, commonCommandsValidator)
    {
        _halCommandParsersCommon = halCommandParsersCommon;
    }
    /// <summary>
    /// WhichCommand
    /// </summary>
    public override string Command => "hal-find-by-property --key info.category --string volume";

    /// <summary>
    /// Parse
    /// </summary>
    /// <param name="commandOutput"></param>
    /// <returns></returns>
    public override List<string> Parse(string commandOutput)
    {
        // Parsing is delegated, so this command and other HAL lookups share one output format.
        return _halCommandParsersCommon.ParseDataFromHallFindByProperty(commandOutput);
    }
}
