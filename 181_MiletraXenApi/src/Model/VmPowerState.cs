/*
 * Maps VM power states to wire strings and back through VmPowerStateConverter, which the enum's
 * attribute applies wherever the type is serialised.
 */
using System.ComponentModel;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(VmPowerStateConverter))]
public enum VmPowerState { Unknown, Halted, Paused, Running, Suspended }

public static class VmPowerStateWireValue
{
    /// <summary>
    /// Named states use capitalised strings while Unknown writes lowercase "unknown"; reading
    /// "unknown" still gives Unknown through the default arm.
    /// </summary>
    public static string ToWireValue(this VmPowerState value) => value switch
    {
        VmPowerState.Halted => "Halted",
        VmPowerState.Paused => "Paused",
        VmPowerState.Running => "Running",
        VmPowerState.Suspended => "Suspended",
        _ => "unknown"
    };
}

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class VmPowerStateConverter : Json.XenEnumConverter<VmPowerState>
{
    /// <summary>
    /// Case-sensitive: "halted" reads as Unknown.
    /// </summary>
    protected override VmPowerState Parse(string value) => value switch
    {
        "Halted" => VmPowerState.Halted,
        "Paused" => VmPowerState.Paused,
        "Running" => VmPowerState.Running,
        "Suspended" => VmPowerState.Suspended,
        _ => VmPowerState.Unknown
    };

    protected override string Format(VmPowerState value) => value.ToWireValue();
}
