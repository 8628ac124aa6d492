/*
 * Runs lvs with sudo tried and required, cleans its output into JSON and deserializes it into a
 * LogicalVolumeDto. It then flattens the logical volumes of every report into LogicalVolumeEntry
 * objects. A null deserialization result yields an empty list instead of an error.
 */
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Miletra.IT.Sensor.Unix.Dto;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Utility;
using Google.Protobuf.WellKnownTypes;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Volumes;

/// <summary>
/// IT - Sensor.Unix - Command that returns a set of logical volumes with metadata command options (using lvs command).
/// </summary>
public class LogicalVolumesWithLvsCommand : UnixCommand<List<LogicalVolumeEntry>>
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commonCommandsValidator"></param>
    /// <param name="logger"></param>
    public LogicalVolumesWithLvsCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<LogicalVolumesWithLvsCommand> logger)
        : base(logger, commonCommandsValidator)
    {
    }
    /// <summary>
    /// WhichCommand
    /// </summary>
    public override string Command => "lvs";
    
    public override bool TryWithSudo => true;
    
    public override bool SudoRequired => true;

    public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Lvs;

    /// <summary>
    /// Parse
    /// </summary>
    /// <param name="commandOutput"></param>
    /// <returns></returns>
    public override List<LogicalVolumeEntry> Parse(string commandOutput)
    {
        commandOutput = ParsingUtility.CleanupCommandResultToProperJson(commandOutput);
        // Deserialize throws JsonException if the cleaned text is not valid JSON, while a JSON
        // null literal gives null, which is handled below.
        LogicalVolumeDto lvDto = JsonSerializer.Deserialize<LogicalVolumeDto>(commandOutput);

        if (lvDto == null)
        {
            return new List<LogicalVolumeEntry>();
        }

        return ParseToLogicalVolumes(lvDto);
    }

    
    private static List<LogicalVolumeEntry> ParseToLogicalVolumes(LogicalVolumeDto dto)
    {
        // Select(Parse) binds to the private LogicalVolume overload rather than Parse(string),
        // chosen by parameter type, and the entries keep report order.
        var logicalVolumes = dto.Reports.SelectMany(r => r.LogicalVolumes.Select(Parse)).ToList();
        return logicalVolumes;
    }
    
    private static LogicalVolumeEntry Parse(LogicalVolume dtoLogicalVolume)
    {
        // Size becomes 0 when the text is not a plain integer, so 10737418240 is kept but 10.00g
        // gives 0. BlockDevice joins the kernel numbers, so 253 and 0 give 253:0.
        var logicalVolume = new LogicalVolumeEntry
        {
            Name = dtoLogicalVolume.Name,
            Uuid = dtoLogicalVolume.Uuid,
            DeviceMapperPath = dtoLogicalVolume.DeviceMapperPath,
            Size = long.TryParse(dtoLogicalVolume.Size, out var result) ? result : 0,
            BlockDevice = dtoLogicalVolume.KernelMajor + ":" + dtoLogicalVolume.KernelMinor
        };

        if (DateTimeOffset.TryParse(dtoLogicalVolume.CreationTime, out var creationTime))
        {
            // The offset is dropped and the clock time is relabeled as UTC without conversion, so
            // 11:31:10 at +0300 is stored as 11:31:10 UTC. A time that cannot be parsed leaves
            // CreationTime unset.
            logicalVolume.CreationTime = Timestamp.FromDateTime(creationTime.DateTime.SetKind(DateTimeKind.Utc));
        }
        logicalVolume.VolumeGroupName = dtoLogicalVolume.VolumeGroupName;

        return logicalVolume;
    }
}
