using Microsoft.AspNetCore.Server.Kestrel.Core;

namespace PrineMex.Api;

/// <summary>
/// Translates the configured minimum request-body data rate into the value
/// Kestrel's <see cref="KestrelServerLimits.MinRequestBodyDataRate"/> expects.
/// </summary>
/// <remarks>
/// <c>0</c> turns the rate limit off, which Kestrel knows as not being set.
/// <para/>
/// The grace period is how much time Kestrel allows to pass before
/// enforcement starts. Kestrel only accepts grace periods longer than one
/// second, so shorter configured values fall back to <see cref="DefaultGracePeriod"/>.
/// </remarks>
public static class RequestBodyRateLimitPolicy
{
    /// <summary>
    /// Grace periods up to and including this value are not accepted by Kestrel.
    /// </summary>
    private static readonly TimeSpan ShortestAcceptedGracePeriod = TimeSpan.FromSeconds(1);

    /// <summary>
    /// A generous grace period, so momentary stalls on a busy connection aren't mistaken for something to drop.
    /// </summary>
    public static readonly TimeSpan DefaultGracePeriod = TimeSpan.FromSeconds(5);

    /// <summary>
    /// Builds the minimum-data-rate policy for the given settings.
    /// </summary>
    /// <param name="bytesPerSecond">
    /// The configured minimum body-rate in bytes/second; <c>0</c> (or anything
    /// that isn't a real, positive number) disables it.
    /// </param>
    /// <param name="gracePeriodSeconds">
    /// The configured grace period in seconds; values not longer than
    /// <see cref="ShortestAcceptedGracePeriod"/> are replaced by <see cref="DefaultGracePeriod"/>.
    /// </param>
    /// <returns><c>null</c> when disabled; otherwise the rate to hand to Kestrel.</returns>
    public static MinDataRate? FromSettings(double bytesPerSecond, int gracePeriodSeconds)
    {
        // Also covers NaN and infinities, which would otherwise reach Kestrel.
        if (!double.IsFinite(bytesPerSecond) || bytesPerSecond <= 0)
        {
            return null;
        }

        // For example 5 gives 5 seconds, while 1, 0 or a negative value become the 5-second
        // default.
        var gracePeriod = TimeSpan.FromSeconds(gracePeriodSeconds);
        if (gracePeriod <= ShortestAcceptedGracePeriod)
        {
            gracePeriod = DefaultGracePeriod;
        }

        // For example 240 with 10 means a connection is dropped if the body arrives slower than
        // 240 bytes/second after the first 10 seconds.
        return new MinDataRate(bytesPerSecond, gracePeriod);
    }
}
