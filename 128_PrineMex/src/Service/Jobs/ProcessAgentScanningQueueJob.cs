/*
 * Drives the agent scanning queue from a job that runs every second and also at startup.
 */
using System;
using PrineMex;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;

namespace Service.Jobs
{
    public class ProcessAgentScanningQueueJob : JobDefinition
    {
        private readonly ProcessAgentQueue processAgentQueue;

        public ProcessAgentScanningQueueJob(ProcessAgentQueue processAgentQueue) : base(TimeSpan.FromSeconds(1))
        {
            this.processAgentQueue = processAgentQueue ?? throw new ArgumentNullException(nameof(processAgentQueue));
            this.TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            // Blocking on the task keeps Execute busy until the queue pass finishes. A failure
            // surfaces as the original exception rather than an AggregateException.
            processAgentQueue.ProcessQueue().GetAwaiter().GetResult();
        }
    }
}
