/*
 * Enumerates VIF locking modes; Unlocked is 3 here but 1 in NetworkDefaultLockingMode.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(VifLockingModeConverter))]
public enum VifLockingMode
{
    Unknown = 0,
    NetworkDefault,
    Locked,
    Unlocked,
    Disabled
}
