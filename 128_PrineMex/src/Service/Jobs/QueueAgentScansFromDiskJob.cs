/*
 * Asks the agent scan queue manager every 15 seconds to queue items from disk; unlike the
 * processing job, it does not set TriggerOnStartup here.
 */
using System;
using PrineMex.BL.Echo;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;

namespace Service.Jobs
{
    public class QueueAgentScansFromDiskJob : JobDefinition
    {
        private readonly IAgentScanQueueManager agentScanQueueManager;

        public QueueAgentScansFromDiskJob(IAgentScanQueueManager agentScanQueueManager) : base(TimeSpan.FromSeconds(15))
        {
            this.agentScanQueueManager = agentScanQueueManager ?? throw new ArgumentNullException(nameof(agentScanQueueManager));
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            agentScanQueueManager.QueueItemsFromDisk();
        }
    }
}
