/*
 * Enumerates crash behaviours through OnCrashBehaviourConverter; Restart is 3 here but 2 in
 * OnNormalExit, so don't cast between them.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(OnCrashBehaviourConverter))]
public enum OnCrashBehaviour
{
    Unknown = 0,
    Destroy,
    CoredumpAndDestroy,
    Restart,
    CoredumpAndRestart,
    Preserve,
    RenameRestart
}
