/*
 * Asks the relay to validate this server's relay configuration on a cycle read from the
 * RelayJobCycleInMinutes setting (60 minutes if unset), first triggered at startup. Execute counts
 * consecutive failures, resetting the count on success. Whatever the outcome, it marks the first
 * enrolment attempt finished and recomputes the interval from that count, the base interval and
 * random jitter. A changed interval is applied to the job and the run is flagged as rescheduled.
 * Validation is requested only when a config exists and is enabled.
 */
using System;
using Miletra.EF.Toolkit;
using PrineMex.BL;
using PrineMex.BL.Echo;
using PrineMex.Domain.Echo;
using PrineMex.IBL.Echo;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;

namespace PrineMex.Jobs
{
    public class RelayJob : JobDefinition
    {
        private readonly IEchoRelayConfigManagerFactory echoRelayConfigManagerFactory;
        private readonly IScanConfig scanConfig;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IRelayEnrolmentState enrolmentState;
        /// <summary>
        /// Holds the configured cycle, read from Interval after the base constructor sets it, so
        /// backoff always starts from the configured value and not from an already stretched
        /// interval.
        /// </summary>
        private readonly TimeSpan baseInterval;
        private int consecutiveRejections;

        [CLSCompliant(false)]
        public RelayJob(
            IEchoRelayConfigManagerFactory echoRelayConfigManagerFactory,
            IScanConfig scanConfig,
            IDbContextFactory dbContextFactory,
            IRelayEnrolmentState enrolmentState)
            : base(TimeSpan.FromMinutes(ConfigurationReader.GetIntSetting("RelayJobCycleInMinutes", 60)), awaitStart: true)
        {
            this.echoRelayConfigManagerFactory = echoRelayConfigManagerFactory ?? throw new ArgumentNullException(nameof(echoRelayConfigManagerFactory));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.enrolmentState = enrolmentState ?? throw new ArgumentNullException(nameof(enrolmentState));
            this.baseInterval = this.Interval;
            this.TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            try
            {
                Validate();
                consecutiveRejections = 0;
            }
            catch (Exception)
            {
                // A failure counts against the backoff so the next attempt keeps spacing out.
                consecutiveRejections++;
                throw;
            }
            finally
            {
                // Runs after success and after failure alike, and before the exception in the
                // catch block leaves the method, so the enrolment state and interval are updated
                // on every attempt.
                enrolmentState.MarkFirstAttemptFinished();
                AdaptInterval(e);
            }
        }

        // Spaces enrolment attempts out while attempts keep failing, and restores
        // the base interval once an attempt succeeds again.
        private void AdaptInterval(JobExecutionResultEventArgs e)
        {
            // NextDouble returns a value in [0, 1), so the jitter passed in is in [-1, 1); for
            // example 0.75 becomes 0.5.
            TimeSpan interval = RelayEnrolmentBackoff.Interval(consecutiveRejections, this.baseInterval, Random.Shared.NextDouble() * 2 - 1);
            if (interval == this.Interval)
            {
                return;
            }

            this.Interval = interval;
            // The flag is OR-ed in so that other return status bits set on the same run are kept.
            e.ReturnStatus |= JobReturnStatus.JobSuccessfullyRescheduled;
        }

        private void Validate()
        {
            using (IDbContext dbContext = this.dbContextFactory.Create())
            using (IEchoRelayConfigManager echoRelayConfigManager =
                this.echoRelayConfigManagerFactory.Create(this.scanConfig.TsysAsServersCache.ThisServer, this.scanConfig.CredentialEncryption))
            {
                EchoRelayConfig echoRelayConfig = echoRelayConfigManager.GetEchoRelayConfig(dbContext, this.scanConfig.ThisServer);

                // The null-conditional compare is false when no config is found, so a missing
                // config ends the run quietly without requesting validation.
                if (echoRelayConfig?.Enabled == true)
                {
                    echoRelayConfigManager.RequestRelayValidation(dbContext, false);
                }
            }
        }
    }
}
