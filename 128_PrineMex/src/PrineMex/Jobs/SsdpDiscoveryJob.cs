/*
 * Runs one SSDP discovery pass every 2 minutes, first triggered at startup, on a background thread
 * with the invariant culture. The first pass waits 10 and every later pass 30. Errors are logged
 * at info level and never rethrown.
 */
using System;
using System.Globalization;
using System.Threading;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Threading;

namespace PrineMex.Jobs
{
    public class SsdpDiscoveryJob : JobDefinition
    {
        private readonly ISsdpDiscovery ssdpDiscovery;
        private int timeout = 10;
        private bool execFirstTime = true;

        public SsdpDiscoveryJob(ISsdpDiscovery ssdpDiscovery)
            : base(TimeSpan.FromMinutes(2), awaitStart: true)
        {
            this.TriggerOnStartup = true;
            this.ssdpDiscovery = ssdpDiscovery ?? throw new ArgumentNullException(nameof(ssdpDiscovery));
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            var threadExceptionHandler = new ThreadExceptionHandler();

            Thread.CurrentThread.IsBackground = true;
            try
            {
                this.ssdpDiscovery.DiscoverOnce(this.timeout);
            }
            catch (Exception exception)
            {
                Logger.Info(exception, "Error during discover once");
            }
            finally
            {
                // Set in finally, so even a failed first pass moves later passes to the longer
                // timeout. FirstSsdpRun is cleared exactly once, after the first pass, whether or
                // not it succeeded.
                this.timeout = 30;
                if (this.execFirstTime)
                {
                    execFirstTime = false;
                    this.ssdpDiscovery.FirstSsdpRun = false;
                }
            }
        }
    }
}
