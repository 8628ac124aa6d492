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
/// IT - Sensor.Unix - Command that returns a set of physical volumes with metadata command options (using pvs command).
/// </summary>
public class PhysicalVolumesWithPvsCommand : UnixCommand<List<PhysicalVolumeEntry>>
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commonCommandsValidator"></param>
    /// <param name="logger"></param>
    public PhysicalVolumesWithPvsCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<PhysicalVolumesWithPvsCommand> logger)
        : base(logger, commonCommandsValidator)
    {
        
    }
    /// <summary>
    /// WhichCommand
    /// </summary>
    public override string Command => "pvs";
    
    /// <summary>
    /// pvs is tried under sudo and also marked as needing it.
    /// </summary>
    public override bool TryWithSudo => true;
    
    public override bool SudoRequired => true;

    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Pvs;

    /// <summary>
    /// Parse
    /// </summary>
    /// <param name="commandOutput"></param>
    /// <returns></returns>
    public override List<PhysicalVolumeEntry> Parse(string commandOutput)
    {
        // Output is normalized to JSON before deserializing into the DTO.
        commandOutput = ParsingUtility.CleanupCommandResultToProperJson(commandOutput);
        PhysicalVolumeDto pvDto = JsonSerializer.Deserialize<PhysicalVolumeDto>(commandOutput);

        // A null DTO gives an empty list rather than an error.
        if (pvDto == null)
        {
            return new List<PhysicalVolumeEntry>();
        }

        return this.ParseToPhysicalVolumes(pvDto);
    }

    /// <summary>
    /// Parse Physical Volumes from dto
    /// </summary>
    /// <param name="dto"></param>
    /// <returns></returns>
    private List<PhysicalVolumeEntry> ParseToPhysicalVolumes(PhysicalVolumeDto dto)
    {
        // Each report expands to its physical volumes, and the results are concatenated in order.
        var physicalVolumes = dto.Reports.SelectMany(this.Parse).ToList();
        return physicalVolumes;
    }
    /// <summary>
    /// Parse Physical Volume with metadata from dto
    /// </summary>
    /// <param name="pv"></param>
    /// <returns></returns>
    private PhysicalVolumeEntry Parse(PhysicalVolume pv)
    {
        var physicalVolume = new PhysicalVolumeEntry
        {
            Name = pv.Name, 
            Uuid = pv.Uuid, 
            Size = long.TryParse(pv.Size, out var size)? size : 0, 
            Free = long.TryParse(pv.Free, out var free) ? free : 0,
            Used = long.TryParse(pv.Used, out var used)? used : 0,
            InUse = pv.InUse,
            VolumeGroupName = pv.VolumeGroupName
        };

        return physicalVolume;
    }
    /// <summary>
    /// Parse Physical Volume with metadata from dto
    /// </summary>
    /// <param name="dto"></param>
    /// <returns></returns>
    private IEnumerable<PhysicalVolumeEntry> Parse(PvReport dto)
    {
        return dto.PhysicalVolumes.Select(this.Parse);
    }
}
