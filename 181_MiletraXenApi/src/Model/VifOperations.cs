/*
 * Maps the three VIF operations to lowercase wire strings and back through VifOperationsConverter,
 * which the enum's attribute applies to every JSON use of the type.
 */
using System.ComponentModel;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(VifOperationsConverter))]
public enum VifOperations { Unknown, Attach, Plug, Unplug }

public static class VifOperationsWireValue
{
    public static string ToWireValue(this VifOperations value) => value switch
    {
        VifOperations.Attach => "attach",
        VifOperations.Plug => "plug",
        VifOperations.Unplug => "unplug",
        _ => "unknown"
    };
}

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class VifOperationsConverter : Json.XenEnumConverter<VifOperations>
{
    /// <summary>
    /// Unlisted or differently cased strings, and null, read as Unknown instead of throwing.
    /// </summary>
    protected override VifOperations Parse(string value) => value switch
    {
        "attach" => VifOperations.Attach,
        "plug" => VifOperations.Plug,
        "unplug" => VifOperations.Unplug,
        _ => VifOperations.Unknown
    };

    protected override string Format(VifOperations value) => value.ToWireValue();
}
