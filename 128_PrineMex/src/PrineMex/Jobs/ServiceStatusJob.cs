/*
 * Every 60 seconds, writes this server's status and total processed count through the SQL
 * repository. It also counts executions and, every 31st run, checks the shared thread list under
 * its lock. Each thread that started more than an hour ago gets a scanning error logged to the
 * database and an info line in the log. Exceptions during that check are caught and logged, so
 * they never fail the status job.
 */
using System;
using PrineMex.BL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Strings;

namespace PrineMex.Jobs
{
    public class ServiceStatusJob : JobDefinition
    {
        private readonly IDB db;
        private readonly IScanConfig scanConfig;
        private readonly IThreadListManager threadListManager;
        private readonly ISqlRepository sqlRepository;
        private readonly IDateTimeService dateTimeService;
        /// <summary>
        /// Counts runs since the last long-running thread check; it lives only in memory and starts
        /// at zero with each new job instance.
        /// </summary>
        private int warnLongRunningThreadsCount;

        public ServiceStatusJob(
            IDB db,
            IScanConfig scanConfig,
            IThreadListManager threadListManager,
            ISqlRepository sqlRepository,
            IDateTimeService dateTimeService)
            : base(TimeSpan.FromSeconds(60), awaitStart: true)
        {
            this.db = db ?? throw new ArgumentNullException(nameof(db));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.threadListManager = threadListManager ?? throw new ArgumentNullException(nameof(threadListManager));
            this.sqlRepository = sqlRepository ?? throw new ArgumentNullException(nameof(sqlRepository));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));

            warnLongRunningThreadsCount = 0;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            WriteServiceStatus();

            warnLongRunningThreadsCount++;

            // The count reaches 31 before this is true, so with a 60-second cycle the check runs
            // about every 31 minutes: run 31 resets to 0 and warns, and run 62 warns again.
            if (warnLongRunningThreadsCount > 30)
            {
                warnLongRunningThreadsCount = 0;
                WarnLongRunningThreads();
            }
        }

        public void WarnLongRunningThreads()
        {
            lock (threadListManager.LockMyThreadList)
            {
                try
                {
                    // Threads whose StartTime is earlier than this, one hour before the current
                    // UTC time, count as long running.
                    var cutoffTime = dateTimeService.GetUtcDateTime().AddMinutes(-1 * 60);

                    // The loop walks from the last index down to zero, while the list's lock is
                    // held for the whole pass.
                    for (int i = threadListManager.MyThreadList.Count - 1; i >= 0; i--)
                    {
                        if (threadListManager.MyThreadList[i].StartTime < cutoffTime)
                        {
                            string sTh = threadListManager.MyThreadList[i].TheThread.Name;
                            DbLogging.LogToDB(ScanningErrorType.ScanningCompletionFailed,
                                MyStrings.LCase(sTh +
                                                $" scanning takes longer than 1 hour, WMI might need a repair on this machine."),
                                scanConfig.ThisServer);
                            Logger.LogSection(LogSection.ServiceStatus, LogLevel.INFO, "Thread " + sTh + " is taking more than 1 hour to complete!");
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Catching here keeps the lock released through the normal exit and stops a
                    // logging failure from failing the status write.
                    Logger.DBG(exception, "Error during warn long running threads");
                }
            }
        }

        private void WriteServiceStatus()
        {
            sqlRepository.WriteServiceStatus(this.db, this.scanConfig.ThisServer, this.scanConfig.TotalProcessed);
        }
    }
}
