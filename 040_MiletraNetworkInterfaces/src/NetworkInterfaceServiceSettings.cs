using System;

namespace Miletra.NetworkInterfaces;

/// <summary>
/// Configures the NetworkInterfaceService.
/// </summary>
public record NetworkInterfaceServiceSettings
{
    /// <summary>
    /// Default settings.
    /// </summary>
    public static readonly NetworkInterfaceServiceSettings Default = new();

    /// <param name="timerDebounceIntervalInMilliseconds">The amount to actually wait in milliseconds before firing NetworkChanged event.</param>
    /// <param name="timerThrottleIntervalInMilliseconds">The maximum timespan within which multiple changes are grouped to only fire the NetworkChanged event once</param>
    public NetworkInterfaceServiceSettings(ushort timerDebounceIntervalInMilliseconds = 3000, ushort timerThrottleIntervalInMilliseconds = 10000)
    {
        // Equal values pass; the throttle must not be shorter than the debounce, or a window could
        // end before its first timer fires.
        if (timerThrottleIntervalInMilliseconds < timerDebounceIntervalInMilliseconds)
        {
            throw new ArgumentOutOfRangeException(nameof(timerThrottleIntervalInMilliseconds), "timerThrottleIntervalInMilliseconds must be greater then timerDebounceIntervalInMilliseconds");
        }
        // ushort limits both intervals to 0 to 65535 ms.
        TimerDebounceIntervalInMilliseconds = timerDebounceIntervalInMilliseconds;
        TimerThrottleIntervalInMilliseconds = timerThrottleIntervalInMilliseconds;
    }

    public ushort TimerDebounceIntervalInMilliseconds { get; }

    public ushort TimerThrottleIntervalInMilliseconds { get; }
}
