/*
 * Takes a snapshot of the current process's OS threads and of the manager's two scan-thread lists,
 * and writes it to the log as one JSON array at info level. The entries come in this order:
 * process threads, IP scan threads, then computer scan threads. Each list is read while holding
 * its own manager lock. A failure reading one thread gives a placeholder entry instead of dropping
 * it. Any other exception stops the whole run and logs a single error in place of the JSON.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using PrineMex.Threading;
using PrineMex.IBL;
using PrineMex.Logging;
using Newtonsoft.Json;

internal static class ThreadLogger
{
    /// <summary>
    /// threadListManager must be non-null. If it is null, collecting the IP list throws, the catch
    /// below logs the error, and no JSON is written.
    /// </summary>
    internal static void LogThreadInfo(IThreadListManager threadListManager)
    {
        try
        {
            Logger.Info("Logging thread info...");
            var threadInfos = new List<ThreadLogInfo>();
            threadInfos.AddRange(GetDotNetThreads());
            threadInfos.AddRange(GetInfoForIpThreadList(threadListManager));
            threadInfos.AddRange(GetInfoForMyThreadList(threadListManager));
            // ReferenceLoopHandling.Ignore skips self-references instead of throwing, and
            // Formatting.None keeps the whole array on one log line.
            var json = JsonConvert.SerializeObject(threadInfos, Formatting.None,
                new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });

            Logger.Info(json);
            Logger.Info("Finished logging thread info");
        }
        catch (Exception e)
        {
            Logger.Info(e, "Error while logging thread info");
        }
    }

    private static List<ThreadLogInfo> GetInfoForMyThreadList(IThreadListManager threadListManager)
    {
        var threadInfos = new List<ThreadLogInfo>();
        // AddRange runs the Select while the lock is held, so the list is fully read before other
        // threads can change it.
        lock (threadListManager.LockMyThreadList)
        {
            threadInfos.AddRange(threadListManager.MyThreadList.Select(thread =>
                GetInfoForScanThread(thread, ThreadLogInfoType.ComputerThread)));
        }

        return threadInfos;
    }

    private static List<ThreadLogInfo> GetInfoForIpThreadList(IThreadListManager threadListManager)
    {
        var threadInfos = new List<ThreadLogInfo>();
        lock (threadListManager.LockIpThreadList)
        {
            // Same pattern as the computer list, but under the IP list's own lock.
            threadInfos.AddRange(threadListManager.IpThreadList.Select(thread =>
                GetInfoForScanThread(thread, ThreadLogInfoType.IpThread)));
        }

        return threadInfos;
    }

    private static List<ThreadLogInfo> GetDotNetThreads()
    {
        // These are operating-system threads, so their Ids are OS thread ids, unlike the
        // ManagedThreadId values used for scan threads.
        var dotNetThreads = Process.GetCurrentProcess().Threads;
        var infos = new List<ThreadLogInfo>();
        foreach (ProcessThread t in dotNetThreads)
        {
            infos.Add(GetInfoForProcessThread(t));
        }

        return infos;
    }

    /// <summary>
    /// Every value comes from thread.TheThread. If reading it throws, the entry becomes a
    /// placeholder named "_unknown_" with no Id or StartTime, and the error message is put in
    /// Status.
    /// </summary>
    private static ThreadLogInfo GetInfoForScanThread(PrineMex.Utilities.BaseClasses.ScanThread thread,
        ThreadLogInfoType threadInfoType)
    {
        ThreadLogInfo threadInfo;
        try
        {
            threadInfo = new ThreadLogInfo
            {
                Type = threadInfoType.ToString(),
                Id = thread.TheThread.ManagedThreadId,
                Name = thread.TheThread.Name,
                StartTime = thread.StartTime,
                IsAlive = thread.TheThread.IsAlive,
                Status = thread.TheThread.ThreadState.ToString()
            };
        }
        catch (Exception e)
        {
            Logger.Info(e, "Error while logging thread info for ScanThread");
            threadInfo = new ThreadLogInfo
            {
                Type = threadInfoType.ToString(),
                Name = "_unknown_",
                IsAlive = false,
                Status = "Error getting info: " + e.Message
            };
        }

        return threadInfo;
    }

    /// <summary>
    /// ProcessThread has no name property, so ToString is used for Name. IsAlive is set to true
    /// because the thread was just listed by the process. If reading a property such as StartTime
    /// throws, a placeholder entry is used.
    /// </summary>
    private static ThreadLogInfo GetInfoForProcessThread(ProcessThread t)
    {
        ThreadLogInfo threadInfo;
        try
        {
            threadInfo = new ThreadLogInfo
            {
                Type = ThreadLogInfoType.Processthread.ToString(),
                Id = t.Id,
                Name = t.ToString(),
                StartTime = t.StartTime,
                IsAlive = true,
                Status = t.ThreadState.ToString()
            };
        }
        catch (Exception e)
        {
            Logger.Info(e, "Error while logging thread info for ProcessThread");
            threadInfo = new ThreadLogInfo
            {
                Type = ThreadLogInfoType.Processthread.ToString(),
                Name = "_unknown_",
                IsAlive = false,
                Status = "Error getting info: " + e.Message
            };
        }

        return threadInfo;
    }
}
