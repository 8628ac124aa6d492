using System.ComponentModel;

namespace Miletra.IT.Sensor.Unix.Enums;

/// <summary>
/// Chassis security status codes 1 to 5. Each carries a lowercase Description, and 0 has no member.
/// </summary>
public enum SecurityStatus
{
    [Description("other")]
    Other = 0x01,
    [Description("unknown")]
    Unknown = 0x02,
    [Description("none")]
    None = 0x03,
    [Description("external interface locked out")]
    ExternalInterfaceLockedOut = 0x04,
    [Description("external interface enabled")]
    ExternalInterfaceEnabled = 0x05
}
