using System.ComponentModel;

namespace Miletra.IT.Sensor.Unix.Enums;

/// <summary>
/// Normal or system user kind, with a display text for each.
/// </summary>
public enum UserType
{
    [Description("Normal")]
    Normal,
    [Description("System")]
    System
}
