/*
 * Gathers processor entries and hardware identity strings for one system. TotalMemory is kept as
 * text, not a number.
 */
using System.Collections.Generic;
using Miletra.Discovery.Model.Proto.Sensor.Unix;

namespace Miletra.IT.Sensor.Unix.Dto;

public class SystemInfoDto
{
    /// <summary>
    /// Starts as an empty list, never null unless it is set to null.
    /// </summary>
    public List<PhysicalProcessorEntry> UnixPhysicalProcessors { get; set; } = [];
    public string? TotalMemory { get; set; }
    public string? Model { get; set; }
    public string? Firmware { get; set; }
    public string? Serial { get; set; }
}
