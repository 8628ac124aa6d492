/*
 * Holds two polling intervals for the update process, both with setters so configuration can
 * replace them. For DiscoveryService installs, the new-version check interval is randomized once
 * per instance. Every other product type uses 5 minutes. The update check interval defaults to 2
 * minutes.
 */
using Miletra.Discovery.Common.BuildInformation;

namespace Miletra.Discovery.Update.Common
{
    public class UpdateIntervalOptions
    {
        /// <summary>
        /// This field initializer runs on every construction, so each new instance of a Discovery
        /// install gets a fresh random interval.
        /// </summary>
        private TimeSpan _checkForNewVersionInterval = Build.DetermineInstalledProductType() == InstalledProductType.DiscoveryService ? DetermineRandomIntervalBetween() : TimeSpan.FromMinutes(5);
        private TimeSpan _checkForUpdateInterval = TimeSpan.FromMinutes(2);

        public TimeSpan CheckForNewVersionInterval { get => _checkForNewVersionInterval; set => _checkForNewVersionInterval = value; }

        public TimeSpan CheckForUpdateInterval { get => _checkForUpdateInterval; set => _checkForUpdateInterval = value; }

        /// <summary>
        /// Random.Next excludes its upper bound, so the result ranges from 0 up to 4 days, 23 hours
        /// and 59 minutes, and it can be zero. For example, draws of 2, 5 and 30 give 2.05:30:00.
        /// </summary>
        private static TimeSpan DetermineRandomIntervalBetween()
        {
            var random = new Random();
            var days = random.Next(0, 5);
            var hours = random.Next(0, 24);
            var minutes = random.Next(0, 60);

            return new TimeSpan(days, hours, minutes, 0);
        }
    }
}
