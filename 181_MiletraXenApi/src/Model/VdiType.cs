/*
 * Defines VDI types and their wire strings in both directions: ToWireValue and VdiTypeConverter's
 * Parse list the same eleven pairs, and the enum's attribute routes all JSON for the type through
 * the converter.
 */
using System.ComponentModel;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(VdiTypeConverter))]
public enum VdiType
{
    /// <summary>
    /// Unknown sits at 0, so an unset VdiType property already reads as Unknown.
    /// </summary>
    Unknown, System, User, Ephemeral, Suspend, Crashdump, HaStatefile, Metadata,
    RedoLog, Rrd, PvsCache, CbtMetadata
}

public static class VdiTypeWireValue
{
    /// <summary>
    /// Unknown and undefined values write "unknown".
    /// </summary>
    public static string ToWireValue(this VdiType value) => value switch
    {
        VdiType.System => "system",
        VdiType.User => "user",
        VdiType.Ephemeral => "ephemeral",
        VdiType.Suspend => "suspend",
        VdiType.Crashdump => "crashdump",
        VdiType.HaStatefile => "ha_statefile",
        VdiType.Metadata => "metadata",
        VdiType.RedoLog => "redo_log",
        VdiType.Rrd => "rrd",
        VdiType.PvsCache => "pvs_cache",
        VdiType.CbtMetadata => "cbt_metadata",
        _ => "unknown"
    };
}

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class VdiTypeConverter : Json.XenEnumConverter<VdiType>
{
    /// <summary>
    /// Exact, case-sensitive match after the base converter's '-' to '_' swap: "redo-log" reads as
    /// RedoLog, "REDO_LOG" as Unknown.
    /// </summary>
    protected override VdiType Parse(string value) => value switch
    {
        "system" => VdiType.System,
        "user" => VdiType.User,
        "ephemeral" => VdiType.Ephemeral,
        "suspend" => VdiType.Suspend,
        "crashdump" => VdiType.Crashdump,
        "ha_statefile" => VdiType.HaStatefile,
        "metadata" => VdiType.Metadata,
        "redo_log" => VdiType.RedoLog,
        "rrd" => VdiType.Rrd,
        "pvs_cache" => VdiType.PvsCache,
        "cbt_metadata" => VdiType.CbtMetadata,
        _ => VdiType.Unknown
    };

    protected override string Format(VdiType value) => value.ToWireValue();
}
