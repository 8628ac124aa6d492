using System.ComponentModel;

namespace Miletra.IT.Sensor.Unix.Enums;

/// <summary>
/// Primary or secondary group membership, with a display text for each.
/// </summary>
public enum UserGroupType
{
    [Description("Primary")]
    Primary,
    [Description("Secondary")]
    Secondary
}
