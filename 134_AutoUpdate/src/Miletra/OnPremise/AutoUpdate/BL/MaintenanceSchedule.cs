using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.BL;

/// <summary>
/// Computes scheduling windows for an update task from its <see cref="AutoUpdateConfig"/>.
/// </summary>
public static class MaintenanceSchedule
{
    /// <summary>
    /// Longest gap, in days, between consecutive enabled weekdays of a repeated schedule,
    /// wrapping around the week. A single enabled day gives a 7-day gap. Returns null for
    /// a missing or one-time configuration, or when no day is enabled.
    /// </summary>
    public static TimeSpan? LongestGapBetweenWindows(AutoUpdateConfig? config)
    {
        // Every type at or below OneTime counts as non-repeating.
        if (config == null || config.AutoUpdateType <= AutoUpdateType.OneTime)
        {
            return null;
        }

        // Only the first 7 characters of the day string are considered.
        var enabledDays = Enumerable.Range(start: 0, Math.Min(val1: 7, val2: config.Days.Length))
            .Where(a => config.Days[a] == '1')
            .ToList();

        if (enabledDays.Count == 0)
        {
            return null;
        }

        // The gap to the next enabled day wraps around the week and is never 0. For example, with
        // days 1 and 4, (4-1+6)%7+1 = 3 and (1-4+6)%7+1 = 4, so the result is 4 days. A single day
        // gives 7.
        return TimeSpan.FromDays(
            enabledDays.Select((day, index) => ((enabledDays[(index + 1) % enabledDays.Count] - day + 7 - 1) % 7) + 1)
                .Max());
    }
}
