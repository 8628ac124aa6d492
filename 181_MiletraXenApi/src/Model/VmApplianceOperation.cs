/*
 * Maps appliance operations to wire strings and back; ToWireValue and the converter's Parse list
 * the same four pairs, so each named member round-trips.
 */
using System.ComponentModel;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(VmApplianceOperationConverter))]
public enum VmApplianceOperation { Unknown, Start, CleanShutdown, HardShutdown, Shutdown }

public static class VmApplianceOperationWireValue
{
    /// <summary>
    /// Shutdown and CleanShutdown are separate members with distinct strings, "shutdown" and
    /// "clean_shutdown"; Unknown writes "unknown".
    /// </summary>
    public static string ToWireValue(this VmApplianceOperation value) => value switch
    {
        VmApplianceOperation.Start => "start",
        VmApplianceOperation.CleanShutdown => "clean_shutdown",
        VmApplianceOperation.HardShutdown => "hard_shutdown",
        VmApplianceOperation.Shutdown => "shutdown",
        _ => "unknown"
    };
}

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class VmApplianceOperationConverter : Json.XenEnumConverter<VmApplianceOperation>
{
    /// <summary>
    /// A hyphenated form such as "hard-shutdown" reaches this switch as "hard_shutdown" and reads
    /// as HardShutdown; other strings give Unknown.
    /// </summary>
    protected override VmApplianceOperation Parse(string value) => value switch
    {
        "start" => VmApplianceOperation.Start,
        "clean_shutdown" => VmApplianceOperation.CleanShutdown,
        "hard_shutdown" => VmApplianceOperation.HardShutdown,
        "shutdown" => VmApplianceOperation.Shutdown,
        _ => VmApplianceOperation.Unknown
    };

    protected override string Format(VmApplianceOperation value) => value.ToWireValue();
}
