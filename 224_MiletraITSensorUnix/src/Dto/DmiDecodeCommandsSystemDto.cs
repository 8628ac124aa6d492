/*
 * Holds system identity values as nullable strings, and has no JSON attributes, so it is not tied
 * to any JSON key names.
 */
namespace Miletra.IT.Sensor.Unix.Dto;

public class DmiDecodeCommandsSystemDto
{
    public string? Manufacturer { get; set; }
    public string? Model { get; set; }
    public string? Version { get; set; }
    public string? Serial { get; set; }
    public string? Uuid { get; set; }
    public string? SystemSku { get; set; }
    public string? WakeupTime { get; set; }
}
