/*
 * Starts scanning threads from two wait queues, one of computer assets and one of IP addresses,
 * each time the job runs. Each pass first removes finished or overlong threads from the shared
 * thread lists. It then dequeues work until the configured thread count is reached. When a queue
 * sits full and no thread has started or been removed within its stuck timeout, the Windows
 * service is restarted. Computer assets are entered in the shared process table before their
 * thread starts, and their scan ids are taken out of it when the thread is removed. IP threads run
 * PingerComputer, which checks the exclude list, ping and ARP before it scans the address as an
 * asset.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using PrineMex.BaseClasses;
using PrineMex.Helper;
using PrineMex.Interfaces;
using PrineMex.Queue;
using PrineMex.Threading;

using Miletra.FeatureToggles;
using Miletra.Scanning;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.PrineMexLifetime;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Threading;

namespace PrineMex.Jobs
{
    /// <summary>
    /// Dispatch Job is used to check both queues to start scanning.
    /// It keeps track of the thread queue with scanning threads.
    /// For computer scanning, it also keeps track of the processtable of scanning to prevent double scanning.
    /// </summary>
    public class DispatchJob : JobDefinition
    {
        /// <summary>
        /// The timeout of the computer scanning threads.
        /// </summary>
        private TimeSpan myComputerThreadTimeout = TimeSpan.FromHours(3);

        /// <summary>
        /// Gets or sets the timeout of the computer scanning threads.
        /// </summary>
        /// <value>The timeout of the computer scanning threads.</value>
        public TimeSpan ComputerThreadTimeout
        {
            // Read by RemoveStuckThreads on each pass. When the abort toggle is on, a live
            // computer thread whose StartTime is earlier than now minus this span counts as stuck.
            // With the 3-hour default, a thread started 3.5 hours ago is removed and aborted.
            get => myComputerThreadTimeout;
            set => myComputerThreadTimeout = value;
        }

        /// <summary>
        /// The timeout of the IP scanning threads.
        /// </summary>
        private TimeSpan myIpThreadTimeout = TimeSpan.FromHours(3);

        /// <summary>
        /// Gets or sets the timeout of the IP scanning threads.
        /// </summary>
        /// <value>The timeout of the IP scanning threads.</value>
        public TimeSpan IpThreadTimeout
        {
            // Used by GetCurrentIpThreads in the same way as ComputerThreadTimeout, but for the IP
            // thread list.
            get => myIpThreadTimeout;
            set => myIpThreadTimeout = value;
        }

        /// <summary>
        /// The timeout of the computer scanning queue being stuck.
        /// </summary>
        private TimeSpan myComputerThreadStuckTimeout = TimeSpan.FromHours(4);

        /// <summary>
        /// Gets or sets the timeout of the computer scanning queue being stuck.
        /// </summary>
        /// <value>The timeout of the computer scanning queue being stuck.</value>
        public TimeSpan ComputerThreadStuckTimeout
        {
            // Compared with myLastStartComputerScanQueue only while the computer thread list is
            // full. With the 4-hour default, if that timestamp is 5 hours old, HandleComputerQueue
            // restarts the service instead of dispatching.
            get => myComputerThreadStuckTimeout;
            set => myComputerThreadStuckTimeout = value;
        }

        /// <summary>
        /// The timeout of the IP scanning queue being stuck.
        /// </summary>
        private TimeSpan myIpThreadStuckTimeout = TimeSpan.FromHours(4);

        /// <summary>
        /// Gets or sets the timeout of the IP scanning queue being stuck.
        /// </summary>
        /// <value>The timeout of the IP scanning queue being stuck.</value>
        public TimeSpan IpThreadStuckTimeout
        {
            // IP counterpart of ComputerThreadStuckTimeout, checked against myLastStartIpScanQueue
            // in HandleIpQueue.
            get => myIpThreadStuckTimeout;
            set => myIpThreadStuckTimeout = value;
        }

        /// <summary>
        /// The last start date of the computer scan queue availability.
        /// </summary>
        private DateTime myLastStartComputerScanQueue = DateTime.UtcNow;

        /// <summary>
        /// The last start date of the IP scan queue availability.
        /// </summary>
        private DateTime myLastStartIpScanQueue = DateTime.UtcNow;

        /// <summary>
        /// The scan configuration.
        /// </summary>
        private readonly IScanConfig myScanConfig;
        /// <summary>
        /// The ssdp discovery (Simple Service Discovery Protocol).
        /// </summary>
        private readonly ISsdpDiscovery mySsdpDiscovery;
        /// <summary>
        /// The thread list manager.
        /// </summary>
        private readonly IThreadListManager myThreadListManager;
        /// <summary>
        /// The process table manager.
        /// </summary>
        private readonly IProcessTableManager myProcessTableManager;
        /// <summary>
        /// The computer wait queue.
        /// </summary>
        private readonly IComputerWaitQueue myComputerWaitQueue;
        /// <summary>
        /// The scan progress manager.
        /// </summary>
        private readonly IScanProgressManager myScanProgressManager;
        /// <summary>
        /// The ip wait queue.
        /// </summary>
        private readonly IIpWaitQueue myIpWaitQueue;
        /// <summary>
        /// The computer scanning.
        /// </summary>
        private readonly PrineMex.Interfaces.IComputerScanning myComputerScanning;
        /// <summary>
        /// The date time service.
        /// </summary>
        private readonly IDateTimeService myDateTimeService;
        /// <summary>
        /// The asset factory.
        /// </summary>
        private readonly IAssetFactory myAssetFactory;
        /// <summary>
        /// The thread factory.
        /// </summary>
        private readonly IThreadFactory myThreadFactory;
        /// <summary>
        /// The memory helper.
        /// </summary>
        private readonly IMemoryHelper myMemoryHelper;

        /// <summary>
        /// Every dependency is required and a null one throws ArgumentNullException. The base job
        /// receives a 500 ms span.
        /// </summary>
        public DispatchJob(IScanConfig scanConfig, ISsdpDiscovery ssdpDiscovery, IThreadListManager threadListManager, IProcessTableManager processTableManager, IComputerWaitQueue computerWaitQueue, IScanProgressManager scanProgressManager, IIpWaitQueue ipWaitQueue, PrineMex.Interfaces.IComputerScanning computerScanning, IDateTimeService dateTimeService, IAssetFactory assetFactory, IThreadFactory threadFactory, IMemoryHelper memoryHelper)
        : base(TimeSpan.FromMilliseconds(500d))
        {
            myScanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            mySsdpDiscovery = ssdpDiscovery ?? throw new ArgumentNullException(nameof(ssdpDiscovery));
            myThreadListManager = threadListManager ?? throw new ArgumentNullException(nameof(threadListManager));
            myProcessTableManager = processTableManager ?? throw new ArgumentNullException(nameof(processTableManager));
            myComputerWaitQueue = computerWaitQueue ?? throw new ArgumentNullException(nameof(computerWaitQueue));
            myScanProgressManager = scanProgressManager ?? throw new ArgumentNullException(nameof(scanProgressManager));
            myIpWaitQueue = ipWaitQueue ?? throw new ArgumentNullException(nameof(ipWaitQueue));
            myComputerScanning = computerScanning ?? throw new ArgumentNullException(nameof(computerScanning));
            myDateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            myAssetFactory = assetFactory ?? throw new ArgumentNullException(nameof(assetFactory));
            myThreadFactory = threadFactory ?? throw new ArgumentNullException(nameof(threadFactory));
            myMemoryHelper = memoryHelper ?? throw new ArgumentNullException(nameof(memoryHelper));

            // Lets the job run as soon as it is scheduled, rather than only after its first span.
            TriggerOnStartup = true;

            // Empties both shared thread lists, each under its own lock, so the thread counts used
            // by the queue handlers start from zero for this instance.
            lock (myThreadListManager.LockMyThreadList)
                myThreadListManager.MyThreadList.Clear();

            lock (myThreadListManager.LockIpThreadList)
                myThreadListManager.IpThreadList.Clear();
        }

        /// <summary>
        /// Executes the job.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            // Skip execution if service is stopping
            if (PrineMexLifetime.IsServiceStopping)
                return;

            // While a migration to Network Discovery is configured, neither queue is handled and
            // no scanning thread is started.
            if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
            {
                if (myScanConfig.TsysConfig.Config.MigrateToNetworkDiscovery != null)
                {
                    Logger.LogSection(LogSection.ComputerScanProcessList, LogLevel.Verbose,
                        "Skipping IP & computer scanning due to migrating to Network Discovery.");
                    return;
                }
            }

            // Set culture to invariant culture to avoid any issues with localization
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            // Created for its construction only; the variable is not read afterwards.
            var threadExceptionHandler = new ThreadExceptionHandler();

            // This call comes before both queue handlers, so no scanning thread starts on this
            // pass until it returns.
            mySsdpDiscovery.WaitForFirstDiscovery();

            // The computer queue is always handled before the IP queue within one pass.
            Logger.LogSection(LogSection.ComputerScanProcessList, LogLevel.Debug, "Handling scan queues");
            HandleComputerQueue();
            HandleIpQueue();
        }

        /// <summary>
        /// Handles the IP scan queue.
        /// </summary>
        private void HandleIpQueue()
        {
            // The local function prunes dead and overlong threads before counting, so maxThreads
            // holds the current number of live IP threads, not a limit.
            var maxThreads = GetCurrentIpThreads();

            // The list is already full. The stuck check applies only in this case, because a queue
            // that can still start threads is not waiting on anything.
            if (maxThreads == myScanConfig.IpScanThreads)
            {
                if (FeatureTogglesProvider.IsScanQueueStuckRestartEnabled)
                {
                    // myLastStartIpScanQueue is reset whenever an IP thread is added or removed.
                    // If it is older than IpThreadStuckTimeout, no thread has come or gone for
                    // that long.
                    if (myLastStartIpScanQueue < DateTime.UtcNow.Subtract(IpThreadStuckTimeout))
                    {
                        // Scan queue seems to be stuck, restart service
                        Logger.Warn(
                            "IP scanning queue seems to be stuck for too long => restarting service");

                        // The return skips dispatching on this pass, since the service is being
                        // restarted.
                        WindowsService.RestartService(Constants.ServiceName);
                        return;
                    }
                }

                Logger.LogSection(LogSection.ComputerScanProcessList, LogLevel.Debug,
                    $"Maximum number of IP scanning threads reached ({maxThreads})");
            }

            // Fills the remaining slots. With IpScanThreads 10 and 7 live threads, at most three
            // addresses are dequeued, fewer if the queue empties first.
            while (maxThreads < myScanConfig.IpScanThreads)
            {
                IpAddressToScan newIp = null;

                // Dequeues under the queue's lock. An empty queue ends the loop through the break,
                // which also releases the lock.
                lock (myIpWaitQueue.LockObject)
                {
                    if (myIpWaitQueue.Count > 0)
                    {
                        newIp = myIpWaitQueue.Dequeue();
                    }
                    else
                    {
                        break;
                    }
                }

                // Registers the address as in progress before its thread is created.
                // PingerComputer removes these entries again in its finally block.
                if (newIp != null)
                {
                    try
                    {
                        myScanProgressManager.IpProcessList.Add(newIp.IPToPing);
                        myScanProgressManager.UpdateScan(newIp.IPToPing, newIp.IPToPing, ScanProgressType.Added);

                        Logger.LogSection(LogSection.ComputerScanProcessList, LogLevel.Verbose,
                            "Add IP scanning thread for " + newIp.IPToPing);

                        // The thread runs PingerComputer with the dequeued address wrapped in an
                        // IPThreadInfo.
                        var ipScanThread = myThreadFactory.CreateIpScanThread(PingerComputer, new IPThreadInfo { NewScanIp = newIp });

                        // The new thread is added and myLastStartIpScanQueue is reset under the
                        // list lock, so the stuck check sees a fresh timestamp once a slot has
                        // been used.
                        lock (myThreadListManager.LockIpThreadList)
                        {
                            myThreadListManager.IpThreadList.Add(ipScanThread);

                            myLastStartIpScanQueue = DateTime.UtcNow;
                            Logger.LogSection(LogSection.ComputerScanProcessList, LogLevel.Verbose,
                                $"Add IP scanning thread for {newIp.IPToPing} (ID: {ipScanThread.TheThread.ManagedThreadId})");
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure here is logged, the address is not re-queued, and the loop
                        // goes on with the next queued item.
                        Logger.DBG(ex, "Error adding ip to ip thread list during dispatch");
                    }
                }

                // Recounts instead of incrementing, because threads may have ended since the last
                // count and a failed add leaves the list unchanged.
                lock (myThreadListManager.LockIpThreadList)
                    maxThreads = myThreadListManager.IpThreadList.Count;

                // Stops once the list reaches the configured count. An exact match is needed,
                // since the while condition alone would also end the loop.
                if (maxThreads == myScanConfig.IpScanThreads)
                {
                    Logger.LogSection(LogSection.ComputerScanProcessList, LogLevel.Verbose,
                        $"Maximum number of IP scanning threads reached ({maxThreads})");
                    break;
                }
            }

            // Removes dead IP threads, and overlong ones when the abort toggle is on, then returns
            // the remaining count.
            int GetCurrentIpThreads()
            {
                var threadList = myThreadListManager.IpThreadList;

                var current = 0;
                // Any live thread started before this cutoff counts as stuck. With a 3-hour
                // timeout and a run at 12:00, the cutoff is 09:00.
                var notStartedBefore = DateTime.UtcNow.Subtract(IpThreadTimeout);

                lock (myThreadListManager.LockIpThreadList)
                {
                    try
                    {
                        // Walks from the end so that RemoveAt(i) shifts only entries that have
                        // already been visited.
                        for (var i = threadList.Count - 1; i >= 0; --i)
                        {
                            var scanThread = threadList[i];

                            // The thread name minus its "SCAN_" prefix is used only in the log
                            // messages below. A thread without a name yields null.
                            var shortUniqueScanId = scanThread.TheThread.Name?.Replace("SCAN_", string.Empty);

                            // A finished thread frees its slot and resets the stuck timestamp. Its
                            // progress entries are not touched here, because PingerComputer's
                            // finally block clears them.
                            if (!scanThread.TheThread.IsAlive)
                            {
                                threadList.RemoveAt(i);
                                myLastStartIpScanQueue = DateTime.UtcNow;
                                Logger.LogSection(LogSection.ComputerScanProcessList, LogLevel.Verbose,
                                    $"Remove IP scanning thread for {shortUniqueScanId} (ID: {scanThread.TheThread.ManagedThreadId})");
                            }
                            else if (FeatureTogglesProvider.IsScanQueueStuckAbortThreadsEnabled &&
                                     scanThread.StartTime < notStartedBefore)
                            {
                                // A stuck thread leaves the list before the abort attempt, so its
                                // slot is freed even if the abort does not finish in time.
                                threadList.RemoveAt(i);
                                myLastStartIpScanQueue = DateTime.UtcNow;
                                Logger.LogSection(LogSection.ComputerScanProcessList, LogLevel.Verbose,
                                    $"Remove IP scanning thread for '{shortUniqueScanId}' (ID: {scanThread.TheThread.ManagedThreadId}) because it seems to be stuck");

                                // The progress entry and the IpProcessList entry are cleared only
                                // when the abort completes within the 10-second wait.
                                if (TryAbortThreadWithTimeout(scanThread, $"Error aborting IP scanning thread for '{shortUniqueScanId}' (ID: {scanThread.TheThread.ManagedThreadId})"))
                                {
                                    myScanProgressManager.DeleteScan(scanThread.UniqueScanId);
                                    // The IpProcessList entry is removed under the IP wait queue's
                                    // lock, the same lock PingerComputer takes when removing it.
                                    // This nests that lock inside the IP thread list lock.
                                    lock (myIpWaitQueue.LockObject)
                                    {
                                        myScanProgressManager.IpProcessList.Remove(scanThread.UniqueScanId);
                                    }
                                }
                            }
                        }

                        // The count is taken after pruning. If the loop throws, current stays 0
                        // and the caller treats the list as empty.
                        current = myThreadListManager.IpThreadList.Count;
                    }
                    catch (Exception ex)
                    {
                        Logger.DBG(ex, "Error removing ip from ip thread list during dispatch");
                    }
                }

                return current;
            }
        }

        /// <summary>
        ///     Handles the Computer scan queue.
        /// </summary>
        private void HandleComputerQueue()
        {
            // Pruning first makes the count below reflect only live threads and removes their
            // process table entries.
            RemoveStuckThreads();

            int threadCountBefore;
            lock (myThreadListManager.LockMyThreadList)
                threadCountBefore = myThreadListManager.MyThreadList.Count;

            // Full list: the same stuck-queue restart check as for IP scanning, using
            // myLastStartComputerScanQueue and ComputerThreadStuckTimeout.
            if (threadCountBefore == myScanConfig.ComputerThreads)
            {
                if (FeatureTogglesProvider.IsScanQueueStuckRestartEnabled)
                {
                    if (myLastStartComputerScanQueue < DateTime.UtcNow.Subtract(ComputerThreadStuckTimeout))
                    {
                        // Scan queue seems to be stuck, restart service
                        Logger.Warn(
                            "Computer scanning seems to be stuck for too long => restarting service");

                        WindowsService.RestartService(Constants.ServiceName);
                        return;
                    }
                }

                Logger.LogSection(LogSection.ComputerScanProcessList, LogLevel.Debug,
                    $"Maximum number of computer scanning threads reached ({threadCountBefore})");
            }
            

            // Fills the remaining slots. With ComputerThreads 5 and 3 live threads, at most two
            // assets are dequeued.
            while (threadCountBefore < myScanConfig.ComputerThreads)
            {
                ScanningAsset newScanningAsset = null;

                // An empty queue returns from the whole method, not just the loop. If Dequeue
                // throws, the asset stays null and the loop goes on to the recount.
                lock (myComputerWaitQueue.LockObject)
                {
                    try
                    {
                        if (myComputerWaitQueue.Count > 0)
                        {
                            newScanningAsset = myComputerWaitQueue.Dequeue();
                        }
                        else
                            return;
                    }
                    catch (Exception ex)
                    {
                        Logger.DBG(ex, "Error dequeuing asset during dispatch");
                    }
                }

                // A null asset, left by a failed dequeue, skips straight to the recount.
                if (newScanningAsset != null)
                {
                    // Under the process table lock, every scan method except PassiveScanner is
                    // recorded by ScanReference.
                    lock (myProcessTableManager.LockProcessTable)
                    {
                        try
                        {
                            if (newScanningAsset.ScanMethod != ScanMethod.PassiveScanner)
                            {
                                // An existing key is left as it is, so a second asset with the
                                // same ScanReference does not overwrite the first entry. The
                                // stored value pairs the lowercased AssetUnique with the IP
                                // address.
                                if (!myProcessTableManager.ProcessTable.ContainsKey(newScanningAsset.ScanReference))
                                    // Add to process table
                                    myProcessTableManager.ProcessTable.Add(
                                        newScanningAsset.ScanReference,
                                        (newScanningAsset.AssetUnique.ToLower(),
                                            newScanningAsset.IpAddress));
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.DBG(ex, $"Error adding asset {newScanningAsset.AssetUnique} to process table during dispatch");
                        }
                    }

                    // Update the scan progress to queued
                    myScanProgressManager.UpdateScan(newScanningAsset.AssetUnique, newScanningAsset.ScanReference, ScanProgressType.Queued);

                    try
                    {
                        Logger.LogSection(LogSection.ComputerScanProcessList, LogLevel.Verbose,
                            $"Add computer scanning thread for '{newScanningAsset.AssetUnique}'");

                        // The thread runs ScanOneComputer on the injected computer scanning with
                        // the asset. Progress has already been set to Queued above, even if
                        // creating the thread fails.
                        var newThread = myThreadFactory.CreateComputerScanThread(myComputerScanning.ScanOneComputer, new ThreadInfo { ScanningAsset = newScanningAsset });

                        // The new thread is added and the stuck timestamp reset under the list
                        // lock, mirroring the IP path.
                        lock (myThreadListManager.LockMyThreadList)
                        {
                            myThreadListManager.MyThreadList.Add(newThread);
                            myLastStartComputerScanQueue = DateTime.UtcNow;
                            Logger.LogSection(LogSection.ComputerScanProcessList, LogLevel.Verbose,
                                $"Add computer scanning thread for '{newScanningAsset.AssetUnique}' (ID: {newThread.TheThread.ManagedThreadId})");
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.DBG(ex, "Error adding thread to my thread list during dispatch");
                    }
                }

                // Recounts the list under its lock for the same reasons as in the IP loop.
                lock (myThreadListManager.LockMyThreadList)
                    threadCountBefore = myThreadListManager.MyThreadList.Count;

                if (threadCountBefore == myScanConfig.ComputerThreads)
                {
                    Logger.LogSection(LogSection.ComputerScanProcessList, LogLevel.Verbose,
                        $"Maximum number of computer scanning threads reached ({threadCountBefore})");
                    break;
                }
            }
        }

        /// <summary>
        /// Remove computer scanning threads that are not longer needed from the thread list.
        /// </summary>
        private void RemoveStuckThreads()
        {
            // Only the list reference is taken here; all reads and removals happen under
            // LockMyThreadList below.
            var threadList = myThreadListManager.MyThreadList;

            // Scan ids are collected here and removed from the process table after the thread list
            // lock is released, so this method never holds both locks at once.
            var uniqueScanIds = new List<string>();

            var notStartedBefore = DateTime.UtcNow.Subtract(ComputerThreadTimeout);

            lock (myThreadListManager.LockMyThreadList)
            {
                try
                {
                    for (var i = threadList.Count - 1; i >= 0; --i) // newly added are at the end of the list
                    {
                        var scanThread = threadList[i];

                        // A finished thread frees its slot, and its lowercased UniqueScanId is
                        // queued for removal from the process table.
                        if (!scanThread.TheThread.IsAlive)
                        {
                            uniqueScanIds.Add(scanThread.UniqueScanId.LCase());

                            // remove when thread is not longer alive
                            threadList.RemoveAt(i);
                            myLastStartComputerScanQueue = DateTime.UtcNow;
                            Logger.LogSection(LogSection.ComputerScanProcessList, LogLevel.Verbose,
                                $"Remove computer scanning thread for '{scanThread.TheThread.Name}' (ID: {scanThread.TheThread.ManagedThreadId})");
                        }
                        else if (FeatureTogglesProvider.IsScanQueueStuckAbortThreadsEnabled && scanThread.StartTime < notStartedBefore)
                        {
                            // A stuck thread is queued for process table removal and dropped from
                            // the list before the abort attempt, whether or not the abort then
                            // succeeds.
                            uniqueScanIds.Add(scanThread.UniqueScanId.LCase());

                            threadList.RemoveAt(i);
                            myLastStartComputerScanQueue = DateTime.UtcNow;
                            Logger.LogSection(LogSection.ComputerScanProcessList, LogLevel.Verbose,
                                $"Remove computer scanning thread for '{scanThread.TheThread.Name}' (ID: {scanThread.TheThread.ManagedThreadId}) because it seems to be stuck");

                            // attempt to abort the thread, but don't wait indefinitely; give it 10 seconds max
                            if (TryAbortThreadWithTimeout(scanThread, $"Error aborting computer scanning thread for '{scanThread.TheThread.Name}' (ID: {scanThread.TheThread.ManagedThreadId})"))
                            {
                                // The progress entry is deleted only when the abort completes
                                // within the wait.
                                myScanProgressManager.DeleteScan(scanThread.UniqueScanId);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception ends the walk early, but ids collected before it are still
                    // removed from the process table below.
                    Logger.DBG(ex, "Error adding computer scanning thread to process remove list during dispatch");
                }
            }

            // Each id is removed only if present, and a failure on one id does not stop the
            // others.
            if (uniqueScanIds.Count > 0)
                lock (myProcessTableManager.LockProcessTable)
                {
                    foreach (var scanThreadToRemove in uniqueScanIds)
                    {
                        try
                        {
                            if (myProcessTableManager.ProcessTable.ContainsKey(scanThreadToRemove))
                                myProcessTableManager.ProcessTable.Remove(
                                    scanThreadToRemove);
                        }
                        catch (Exception ex)
                        {
                            Logger.DBG(ex, "Error removing process from process table during dispatch");
                        }
                    }
                }
        }

        /// <summary>
        /// Attempts to abort a thread and ensures we don't exceed a maximum wait time.
        /// </summary>
        /// <returns>True if the thread was successfully aborted or stopped, otherwise false.</returns>
        private bool TryAbortThreadWithTimeout(ScanThread thread, string failMessage)
        {
            // Runs Abort on a pool task and waits on the calling thread for whichever finishes
            // first: the abort task or a 10-second delay.
            try
            {
                var abortWaitTimeout = TimeSpan.FromSeconds(10);
                var abortTokenSource = new CancellationTokenSource();
                // The abort runs on a separate task so that a slow abort cannot block the
                // dispatcher longer than abortWaitTimeout.
                var abortTask = Task.Run(() => thread.TheThread.Abort(), abortTokenSource.Token);

                // Start a delay task
                var delayTokenSource = new CancellationTokenSource();
                var delayTask = Task.Delay(abortWaitTimeout, delayTokenSource.Token);

                // Wait for either abort or delay to complete
                var completedTask = Task.WhenAny(abortTask, delayTask).GetAwaiter().GetResult();

                // If delay completes first, indicate to not continue
                if (completedTask == delayTask)
                {
                    // Delay won: false is returned, so callers keep the scan's progress entries in
                    // place.
                    abortTokenSource.Cancel();

                    return false;
                }
                else
                {
                    // Abort task finished first: the pending delay is cancelled and true is
                    // returned. This holds whenever the abort task completes before the 10 seconds
                    // are up.
                    delayTokenSource.Cancel();
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown while setting up or waiting is logged with the caller's
                // message, and counts as a failed abort.
                Logger.LogSection(LogSection.ComputerScanProcessList, LogLevel.Verbose, failMessage + ": " + ex.Message);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Pings the IP address and, when it is not excluded and answers a ping or an ARP request,
        /// scans it as an asset.
        /// </summary>
        /// <param name="threadInfo">The thread pass.</param>
        private void PingerComputer(IPThreadInfo threadInfo)
        {
            // Set culture to invariant culture to avoid any issues with localization
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            var exceptionHandler = new ThreadExceptionHandler();

            // The address comes from the IPThreadInfo that HandleIpQueue passed to the thread
            // factory.
            var ip = threadInfo.NewScanIp;

            ScanningAsset asset = null;
            // Stays 0 when the ping is skipped or fails, and that 0 is what ends up in PingTTL.
            var ttl = 0;
            try
            {
                // Skip the ip if it is on the exclude list
                var canScan = !myScanConfig.TsysIPExclude.GetData().Any(e => e.InRange(ip.IPToPing));
                // Holds the first reason the address was rejected. It is logged only when canScan
                // ends up false.
                string skippedReason = null;
                if (!canScan)
                {
                    skippedReason = "the IP is in an excluded IP range";
                }

                // Decides whether to scan. An excluded address is skipped at once. With Dontping
                // set, ping and ARP are bypassed and the address is scanned. Otherwise, a failed
                // ping still allows a scan if ARP returns a MAC address.
                if (canScan && !ip.Dontping)
                {
                    canScan = DeviceScanHelpers.PingHost(ip.IPToPing, ip.PingTimeOut, out ttl);
                    if (!canScan)
                    {
                        // The ARP fallback. The MAC it finds is stored on the IP info and later
                        // added first to the asset's MAC list.
                        ip.MacAddress = DeviceScanHelpers.GetMACtoIPDirect(IPAddress.Parse(ip.IPToPing), out _, 2, false);
                        if (!string.IsNullOrEmpty(ip.MacAddress))
                        {
                            canScan = true;
                        }
                        else
                        {
                            skippedReason =
                                $"the IP did not answer an ICMP ping (timeout {ip.PingTimeOut}s) or an ARP request";
                        }
                    }
                }

                if (canScan)
                {
                    // The asset is built from the queued IP's settings and then scanned directly,
                    // without going through the computer wait queue.
                    asset = myAssetFactory.Create();
                    asset.DontPing = ip.Dontping;
                    asset.SavePingedIP = ip.SavePingedIP;

                    try
                    {
                        asset.AssetUnique =
                            "IP__" + ip.IPToPing;
                        asset.ScanOnIP = true;
                        asset.IpAddress = ip.IPToPing;
                        asset.IPIgnoreWindows = ip.IPIgnoreWindows;
                        asset.IPIgnoreKnownWindows = ip.IPIgnoreKnownWindows;
                        asset.NoSsh = ip.NoSsh;
                        asset.SshPort = ip.SshPort;
                        asset.SipPort = ip.SipPort;
                        asset.ScanMethod = ip.ScanMethod;
                        asset.ScanMethodDescription = ip.ScanMethodDescription;
                        asset.LoggedOn = myDateTimeService.GetDatabaseDateTime();
                        asset.PingTimeoutSeconds = ip.PingTimeOut;
                        asset.PingTTL = ttl;
                        asset.ForceFullRescan = ip.ForceFullRescan;
                        // Records the TTL from the ping in the debug info, through the
                        // config-aware SetDebugField helper.
                        asset.DebugInfo.CustTTL = asset.DebugInfo.CustTTL.SetDebugField(ttl.ToString(), myScanConfig);
                        if (!string.IsNullOrEmpty(ip.MacAddress))
                        {
                            asset.MacAddresses.AddFirst(ip.MacAddress);
                        }

                        IpScanner.ScanIpAddress(asset, myScanConfig, myDateTimeService);
                    }
                    catch (Exception ex)
                    {
                        // Errors whose innermost message reports a timed-out wait are logged as
                        // warnings, and all others as errors, using the innermost exception
                        // message.
                        var exMessage = ex.GetInnermostExceptionMessage();
                        if (exMessage.CaseInsensitiveContains("The wait operation timed out"))
                            Logger.LogSection(LogSection.ComputerScanProcessList, LogLevel.Warning,
                                "Error setting the asset during the pinger. An error occurred while executing the command definition. " +
                                "The wait operation timed out.");
                        else
                            Logger.Error("Error setting the asset during the pinger: " + exMessage + " ", ex);
                    }
                    finally
                    {
                        // Dispose the WMI information when it was not added to the computer queue.
                        if (asset.WmiInfo != null &&
                            !asset.WmiInfo.AddedToComputerQueue) asset.WmiInfo.Dispose();
                    }

                    // A garbage collection is forced after each IP that reached the scan branch.
                    myMemoryHelper.ForceGarbageCollector();
                }
                else
                {
                    Logger.LogSection(LogSection.ComputerScanProcessList, LogLevel.Verbose,
                        $"Skipped IP scan for IP {ip.IPToPing} ({ip.ScanMethod}): {skippedReason ?? "no reason recorded"}");
                    // A skipped address still counts toward the total processed.
                    myScanConfig.IncrementTotalProcessed();
                }
            }
            catch (Exception ex)
            {
                Logger.DBG(ex, "Error during the pinger");
            }
            finally
            {
                // Locking is dealt with in the function
                myScanProgressManager.DeleteScan(ip.IPToPing, ip.IPToPing);

                // Runs for every outcome: the progress entry is deleted, and the address is
                // removed from IpProcessList under the IP wait queue lock, undoing what
                // HandleIpQueue added.
                lock (myIpWaitQueue.LockObject)
                {
                    myScanProgressManager.IpProcessList.Remove(ip.IPToPing);
                }
            }

            Logger.LogSection(LogSection.ComputerScanProcessList, LogLevel.Verbose,
                "Ended IP scan for IP " + ip.IPToPing);
        }
    }
}
