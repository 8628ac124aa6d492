using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Miletra.IT.Sensor.Unix.Dto;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Utility;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Volumes;

/// <summary>
/// IT - Sensor.Unix - Command that returns a set of volume groups with metadata command options (using vgs command).
/// </summary>
public class VolumeGroupsWithVgsCommand : UnixCommand<List<VolumeGroupEntry>>
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commonCommandsValidator"></param>
    /// <param name="logger"></param>
    public VolumeGroupsWithVgsCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<VolumeGroupsWithVgsCommand> logger)
        : base(logger, commonCommandsValidator)
    {
        
    }
    /// <summary>
    /// WhichCommand
    /// </summary>
    public override string Command => "vgs";
    
    /// <summary>
    /// vgs is tried under sudo and also marked as needing it.
    /// </summary>
    public override bool TryWithSudo => true;
    
    public override bool SudoRequired => true;

    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Vgs;

    /// <summary>
    /// Parse
    /// </summary>
    /// <param name="commandOutput"></param>
    /// <returns></returns>
    public override List<VolumeGroupEntry> Parse(string commandOutput)
    {
        // Output is normalized to JSON before deserializing into the DTO.
        commandOutput = ParsingUtility.CleanupCommandResultToProperJson(commandOutput);
        VolumeGroupDto vgDto = JsonSerializer.Deserialize<VolumeGroupDto>(commandOutput);

        // A null DTO gives an empty list rather than an error.
        if (vgDto == null)
        {
            return new List<VolumeGroupEntry>();
        }

        return ParseToVolumeGroups(vgDto);
    }
    
    /// <summary>
    /// Parse Volume Groups from dto
    /// </summary>
    /// <param name="dto"></param>
    /// <returns></returns>
    private static List<VolumeGroupEntry> ParseToVolumeGroups(VolumeGroupDto dto)
    {
        // Flattens every report's volume groups into one list, keeping report order.
        var volumeGroups = dto.Reports.SelectMany(r => r.VolumeGroups.Select(Parse)).ToList();
        return volumeGroups;
    }
    /// <summary>
    /// Parse Volume Group with metadata from dto
    /// </summary>
    /// <param name="dtoVolumeGroup"></param>
    /// <returns></returns>
    private static VolumeGroupEntry Parse(VolumeGroup dtoVolumeGroup)
    {
        var volumeGroup = new VolumeGroupEntry
        {
            Name = dtoVolumeGroup.Name, 
            Uuid = dtoVolumeGroup.Uuid, 
            Size = long.TryParse(dtoVolumeGroup.Size, out var size)? size : 0, 
            Free = long.TryParse(dtoVolumeGroup.Free, out var free) ? free : 0,
            Access = dtoVolumeGroup.Access,
            Status = dtoVolumeGroup.Status,
            Format = dtoVolumeGroup.Format
        };

        return volumeGroup;
    }
}
