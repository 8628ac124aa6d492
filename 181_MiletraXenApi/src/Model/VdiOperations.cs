/*
 * Defines VDI operation names and their two-way mapping to wire strings. ToWireValue and the
 * converter's Parse list the same twenty pairs, so each named member round-trips; Unknown writes
 * "unknown" and anything unlisted reads back as Unknown. The attribute on the enum makes
 * System.Text.Json use the converter wherever the type appears, including in lists and dictionary
 * values.
 */
using System.ComponentModel;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(VdiOperationsConverter))]
public enum VdiOperations
{
    /// <summary>
    /// Unknown is first, so it is also default(VdiOperations), value 0.
    /// </summary>
    Unknown, Scan, Clone, Copy, Resize, ResizeOnline, Snapshot, Destroy, Forget, Update, ForceUnlock,
    GenerateConfig, Blocked, Mirror, EnableCbt, DisableCbt, DataDestroy, ListChangedBlocks,
    SetOnBoot, RevertTo, RevertFrom
}

public static class VdiOperationsWireValue
{
    /// <summary>
    /// Any value outside the listed arms, including Unknown and casts of undefined numbers, maps to
    /// "unknown".
    /// </summary>
    public static string ToWireValue(this VdiOperations value) => value switch
    {
        VdiOperations.Scan => "scan",
        VdiOperations.Clone => "clone",
        VdiOperations.Copy => "copy",
        VdiOperations.Resize => "resize",
        VdiOperations.ResizeOnline => "resize_online",
        VdiOperations.Snapshot => "snapshot",
        VdiOperations.Destroy => "destroy",
        VdiOperations.Forget => "forget",
        VdiOperations.Update => "update",
        VdiOperations.ForceUnlock => "force_unlock",
        VdiOperations.GenerateConfig => "generate_config",
        VdiOperations.Blocked => "blocked",
        VdiOperations.Mirror => "mirror",
        VdiOperations.EnableCbt => "enable_cbt",
        VdiOperations.DisableCbt => "disable_cbt",
        VdiOperations.DataDestroy => "data_destroy",
        VdiOperations.ListChangedBlocks => "list_changed_blocks",
        VdiOperations.SetOnBoot => "set_on_boot",
        VdiOperations.RevertTo => "revert_to",
        VdiOperations.RevertFrom => "revert_from",
        _ => "unknown"
    };
}

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class VdiOperationsConverter : Json.XenEnumConverter<VdiOperations>
{
    /// <summary>
    /// Input already has '-' replaced by '_' in the base Read; matching is exact and
    /// case-sensitive, so "Scan" or a null string falls to Unknown rather than throwing.
    /// </summary>
    protected override VdiOperations Parse(string value) => value switch
    {
        "scan" => VdiOperations.Scan,
        "clone" => VdiOperations.Clone,
        "copy" => VdiOperations.Copy,
        "resize" => VdiOperations.Resize,
        "resize_online" => VdiOperations.ResizeOnline,
        "snapshot" => VdiOperations.Snapshot,
        "destroy" => VdiOperations.Destroy,
        "forget" => VdiOperations.Forget,
        "update" => VdiOperations.Update,
        "force_unlock" => VdiOperations.ForceUnlock,
        "generate_config" => VdiOperations.GenerateConfig,
        "blocked" => VdiOperations.Blocked,
        "mirror" => VdiOperations.Mirror,
        "enable_cbt" => VdiOperations.EnableCbt,
        "disable_cbt" => VdiOperations.DisableCbt,
        "data_destroy" => VdiOperations.DataDestroy,
        "list_changed_blocks" => VdiOperations.ListChangedBlocks,
        "set_on_boot" => VdiOperations.SetOnBoot,
        "revert_to" => VdiOperations.RevertTo,
        "revert_from" => VdiOperations.RevertFrom,
        _ => VdiOperations.Unknown
    };

    /// <summary>
    /// Delegating to ToWireValue keeps written JSON identical to the public extension's output.
    /// </summary>
    protected override string Format(VdiOperations value) => value.ToWireValue();
}
