using System.ComponentModel;
using Miletra.XenApi.Json;

namespace Miletra.XenApi.Model;

/// <summary>
/// Hidden from IntelliSense; it is used through JSON serialisation rather than called directly.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class AfterApplyGuidanceConverter : XenEnumConverter<AfterApplyGuidance>
{
    /// <inheritdoc />
    protected override AfterApplyGuidance Parse(string value) => value switch
    {
        "restartHVM" => AfterApplyGuidance.RestartHvm,
        "restartPV" => AfterApplyGuidance.RestartPv,
        "restartHost" => AfterApplyGuidance.RestartHost,
        "restartXAPI" => AfterApplyGuidance.RestartXapi,
        _ => AfterApplyGuidance.Unknown,
    };

    /// <inheritdoc />
    protected override string Format(AfterApplyGuidance value) => value.ToWireValue();
}

/// <summary>
/// Conversion between the API's enumeration strings and AfterApplyGuidance.
/// </summary>
public static class AfterApplyGuidanceWireValue
{
    /// <summary>Gets the enumeration value's wire string.</summary>
    /// <param name="value">The enumeration value.</param>
    /// <returns>The wire string, or <c>unknown</c> for a value the converter does not recognise.</returns>
    public static string ToWireValue(this AfterApplyGuidance value) => value switch
    {
        AfterApplyGuidance.RestartHvm => "restartHVM",
        AfterApplyGuidance.RestartPv => "restartPV",
        AfterApplyGuidance.RestartHost => "restartHost",
        AfterApplyGuidance.RestartXapi => "restartXAPI",
        _ => "unknown",
    };
}
