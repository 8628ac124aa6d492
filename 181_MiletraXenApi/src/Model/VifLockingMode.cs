/*
 * Maps VIF locking modes to wire strings and back; the enum's attribute makes JSON use
 * VifLockingModeConverter, whose Parse mirrors the four pairs in ToWireValue, with anything else
 * reading as Unknown.
 */
using System.ComponentModel;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(VifLockingModeConverter))]
public enum VifLockingMode { Unknown, NetworkDefault, Locked, Unlocked, Disabled }

public static class VifLockingModeWireValue
{
    /// <summary>
    /// Unknown and undefined values write "unknown", which Parse turns back into Unknown.
    /// </summary>
    public static string ToWireValue(this VifLockingMode value) => value switch
    {
        VifLockingMode.NetworkDefault => "network_default",
        VifLockingMode.Locked => "locked",
        VifLockingMode.Unlocked => "unlocked",
        VifLockingMode.Disabled => "disabled",
        _ => "unknown"
    };
}

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class VifLockingModeConverter : Json.XenEnumConverter<VifLockingMode>
{
    /// <summary>
    /// After the base '-' to '_' swap, "network-default" also reads as NetworkDefault; case is
    /// significant.
    /// </summary>
    protected override VifLockingMode Parse(string value) => value switch
    {
        "network_default" => VifLockingMode.NetworkDefault,
        "locked" => VifLockingMode.Locked,
        "unlocked" => VifLockingMode.Unlocked,
        "disabled" => VifLockingMode.Disabled,
        _ => VifLockingMode.Unknown
    };

    protected override string Format(VifLockingMode value) => value.ToWireValue();
}
