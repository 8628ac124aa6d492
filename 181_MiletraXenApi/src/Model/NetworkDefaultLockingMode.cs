/*
 * Enumerates network default locking modes through NetworkDefaultLockingModeConverter; Unknown is
 * zero.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(NetworkDefaultLockingModeConverter))]
public enum NetworkDefaultLockingMode
{
    Unknown = 0,
    Unlocked,
    Disabled
}
