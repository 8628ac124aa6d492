/*
 * Every 60 minutes, hands the thread list manager to ThreadLogger so the current thread
 * information is written to the log.
 */
using System;
using PrineMex.IBL;
using PrineMex.Utilities.Jobs;

namespace PrineMex.Jobs
{
    public class LogThreadsJob : JobDefinition
    {
        private readonly IThreadListManager threadListManager;

        public LogThreadsJob(IThreadListManager threadListManager)
            : base(TimeSpan.FromMinutes(60), awaitStart: true)
        {
            this.threadListManager = threadListManager;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            ThreadLogger.LogThreadInfo(threadListManager);
        }
    }
}
