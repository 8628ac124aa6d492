/*
 * Tracks this scan server's rows in tsysCurrentScans, holding changes in memory and writing them
 * later in one pass. UpdateScan and DeleteScan build an ObjProgress, and Enqueue stores it in
 * Pending under its ScanReference, or under Target when that is null. If an item already sits
 * under that key, Coalesce merges the two, and the key is pushed onto a priority or normal key
 * queue. ProcessScanQueue drains keys with priority first, removes each item from Pending and
 * applies it through ProcessItem on one connection. NewScan and ProcessScanQueueDbOnly skip the
 * buffer and write at once. When the server's ClearQueue flag is set, ClearQueue stops the
 * scanners, empties every buffer, re-queues scans still in process and resumes scanning.
 */
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities.Collections;
using PrineMex.Utilities.Data;
using PrineMex.Queue;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using IDbConnection = System.Data.IDbConnection;

namespace PrineMex.Helper
{
    public class ScanProgress : IScanProgress
    {
        private readonly IDB _db;
        private readonly PrineMex.BL.IScanConfig _scanConfig;
        private readonly IComputerWaitQueue _computerWaitQueue;
        private readonly IIpWaitQueue _ipWaitQueue;
        private readonly IActiveScanning _activeScanning;
        private readonly IAdsiScheduleScanning _adsiScheduleScanning;
        private readonly PrineMex.Interfaces.IPerformanceCounterScanning _performanceCounterScanning;
        private readonly IProcessTableManager _processTableManager;
        /// <summary>
        /// Keys waiting to be written. A key can sit in both queues or appear twice, because a
        /// priority upgrade pushes it again, and ProcessScanQueue skips any key that is no longer
        /// in Pending.
        /// </summary>
        private readonly ConcurrentQueue<string> _priorityKeys = new ConcurrentQueue<string>();
        private readonly ConcurrentQueue<string> _normalKeys = new ConcurrentQueue<string>();
        /// <summary>
        /// IP targets kept by callers. ClearQueue re-queues each one as a priority IP scan Insert.
        /// </summary>
        private readonly List<string> _ipProcessList = new List<string>();
        /// <summary>
        /// Latest merged change per key. The key queues only set the order, and the item written is
        /// whatever this map holds when its key is dequeued.
        /// </summary>
        private readonly ConcurrentDictionary<string, ObjProgress> _pending = new ConcurrentDictionary<string, ObjProgress>();

        public ScanProgress(IDB db, PrineMex.BL.IScanConfig scanConfig, IComputerWaitQueue computerWaitQueue, IIpWaitQueue ipWaitQueue, IActiveScanning activeScanning, IAdsiScheduleScanning adsiScheduleScanning, PrineMex.Interfaces.IPerformanceCounterScanning performanceCounterScanning, IProcessTableManager processTableManager)
        {
            _db = db ?? throw new ArgumentNullException("db");
            _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
            _computerWaitQueue = computerWaitQueue ?? throw new ArgumentNullException("computerWaitQueue");
            _ipWaitQueue = ipWaitQueue ?? throw new ArgumentNullException("ipWaitQueue");
            _activeScanning = activeScanning ?? throw new ArgumentNullException("activeScanning");
            _adsiScheduleScanning = adsiScheduleScanning ?? throw new ArgumentNullException("adsiScheduleScanning");
            _performanceCounterScanning = performanceCounterScanning ?? throw new ArgumentNullException("performanceCounterScanning");
            _processTableManager = processTableManager ?? throw new ArgumentNullException("processTableManager");
        }

        public List<string> IpProcessList => _ipProcessList;

        public ConcurrentDictionary<string, ObjProgress> Pending => _pending;

        /// <summary>
        /// Items that have a scan reference share a key by reference, the rest by target. Two
        /// changes for one target therefore merge only when both lack a reference.
        /// </summary>
        private string GetKey(ObjProgress item) => item.ScanReference ?? item.Target;

        /// <summary>
        /// Merges a newer change into the one already pending for the same key and returns the item
        /// to keep. That item is either old, changed in place, or newer.
        /// </summary>
        public ObjProgress Coalesce(ObjProgress old, ObjProgress newer)
        {
            Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, $"Coalesce: old={old.DbAction}, new={newer.DbAction}, target={old.Target}");

            if (newer.Priority && !old.Priority)
            {
                Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, "Coalesce: priority upgraded for key=" + (old.ScanReference ?? old.Target));
            }

            // Priority only ever rises on old. When newer is returned, it keeps its own flag.
            if (newer.Priority)
            {
                old.Priority = true;
            }

            // newer inherits old's reference when its own is null or blank. old takes newer's
            // reference only when old's is null, so the kept item can still reach its row by
            // ScanID.
            if (string.IsNullOrWhiteSpace(newer.ScanReference))
            {
                newer.ScanReference = old.ScanReference;
            }
            else if (old.ScanReference == null)
            {
                old.ScanReference = newer.ScanReference;
            }

            // A Delete after anything wins. An Insert after a Delete or an Update wins, and an
            // Update before it passes on its ScanType. An Update after anything keeps old but
            // takes newer's ScanType. A repeated Insert or Delete keeps old. For example, an
            // Insert of type A followed by an Update to type B keeps the Insert with ScanType B,
            // so one MERGE creates the row with its final type.
            switch (old.DbAction)
            {
                case DbAction.Insert:
                    switch (newer.DbAction)
                    {
                        case DbAction.Delete: return newer;
                        case DbAction.Update: old.ScanType = newer.ScanType; return old;
                        case DbAction.Insert: return old;
                    }
                    break;
                case DbAction.Update:
                    switch (newer.DbAction)
                    {
                        case DbAction.Delete: return newer;
                        case DbAction.Update: old.ScanType = newer.ScanType; return old;
                        case DbAction.Insert: newer.ScanType = old.ScanType; return newer;
                    }
                    break;
                case DbAction.Delete:
                    switch (newer.DbAction)
                    {
                        case DbAction.Insert: return newer;
                        case DbAction.Update: old.ScanType = newer.ScanType; return old;
                        case DbAction.Delete: return old;
                    }
                    break;
            }

            // Reached only for DbAction values outside the three handled above.
            return newer;
        }

        private void EnqueueKey(string key, bool priority)
        {
            if (priority) _priorityKeys.Enqueue(key);
            else _normalKeys.Enqueue(key);
        }

        /// <summary>
        /// Priority keys are always taken first. Normal keys are read only when the priority queue
        /// is empty at that moment.
        /// </summary>
        private bool TryDequeueKey(out string key)
        {
            if (_priorityKeys.TryDequeue(out key)) return true;
            return _normalKeys.TryDequeue(out key);
        }

        private void Enqueue(ObjProgress item)
        {
            string key = GetKey(item);
            Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, $"Enqueue: key={key}, action={item.DbAction}, prio={item.Priority}, scanRef={item.ScanReference}, target={item.Target}");
            // The add branch queues the key once. The update branch pushes it again on the
            // priority queue only when this item upgrades a normal item, so the merged change is
            // written early and the old normal key is later found missing and skipped.
            // ConcurrentDictionary may run these delegates more than once under contention; any
            // extra keys are skipped the same way.
            Pending.AddOrUpdate(key, (addedKey) =>
            {
                EnqueueKey(addedKey, item.Priority);
                return item;
            }, (existingKey, existing) =>
            {
                var coalesced = Coalesce(existing, item);
                if (item.Priority && !existing.Priority)
                {
                    EnqueueKey(existingKey, priority: true);
                }
                return coalesced;
            });
        }

        /// <summary>
        /// Creates the row at once rather than through Pending and returns its ScanID as text, for
        /// example "42". It returns an empty string when the queue is disabled, when the insert
        /// yields no positive ID, or when any exception occurs.
        /// </summary>
        public string NewScan(string target, bool priority, ScanProgressType scanType, string ipAddress)
        {
            int num = 0;
            if (_scanConfig.DisableScanQueue) return string.Empty;

            try
            {
                using (var connection = _db.NewDbConnection())
                {
                    _db.OpenConn(connection);
                    Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, $"NewScan: target={target}, prio={priority}, type={scanType}, ip={ipAddress}");
                    
                    // ExecuteInsert fills num with the new row's ID, which the check below
                    // requires to be positive.
                    _db.ExecuteInsert(connection, @"
                        INSERT INTO tsysCurrentScans (target, scanserver, priority, scantype, IPAddress)
                        VALUES (@target, @scanserver, @priority, @scantype, @ipaddress)", ref num,
                        _db.NewDBParameter("@target", target ?? string.Empty),
                        _db.NewDBParameter("@scanserver", _scanConfig.ThisServer),
                        _db.NewDBParameter("@priority", priority),
                        _db.NewDBParameter("@scantype", (int)scanType),
                        _db.NewDBParameter("@ipaddress", ipAddress ?? string.Empty));

                    if (num <= 0)
                    {
                        Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Warn, $"NewScan: ExecuteInsert returned invalid ID ({num}) for target={target}");
                        return string.Empty;
                    }

                    Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, $"NewScan: created ScanID={num}");
                    return num.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Error, ex, $"Error in NewScan for target={target}, scanType={scanType}");
                return string.Empty;
            }
        }

        /// <summary>
        /// Nothing is written until ProcessScanQueue reaches this key. With a null scanReference,
        /// the item is keyed by target.
        /// </summary>
        public void UpdateScan(string target, string scanReference, ScanProgressType scanType)
        {
            if (_scanConfig.DisableScanQueue) return;
            Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, $"UpdateScan: target={target}, scanRef={scanReference}, type={scanType}");
            Enqueue(new ObjProgress
            {
                DbAction = DbAction.Update,
                ScanType = scanType,
                ScanReference = scanReference,
                Target = target
            });
        }

        /// <summary>
        /// Held in Pending like UpdateScan. DeleteInDb later tries the ScanID first and falls back
        /// to the target, so a null or non-numeric reference still deletes by target.
        /// </summary>
        public void DeleteScan(string scanReference, string target)
        {
            if (_scanConfig.DisableScanQueue) return;
            Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, $"DeleteScan: target={target}, scanRef={scanReference}");
            Enqueue(new ObjProgress
            {
                DbAction = DbAction.Delete,
                ScanReference = scanReference,
                Target = target
            });
        }

        /// <summary>
        /// Applies one change at once on its own connection, bypassing Pending and the key queues,
        /// and it does not check DisableScanQueue. The target is built as
        /// scanningType:scanReference, so reference "42" gives "&lt;type&gt;:42", the prefix
        /// IsScanTypeBusy searches for. Exceptions are logged and swallowed.
        /// </summary>
        public void ProcessScanQueueDbOnly(ScanProgressType scanType, ScannedBy scanningType, string ipAddress, string scanReference, DbAction dbAction)
        {
            try
            {
                using (var conn = _db.NewDbConnection())
                {
                    _db.OpenConn(conn);
                    Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, $"ProcessScanQueueDbOnly: action={dbAction}, scanRef={scanReference}, target={scanningType}:{scanReference}");
                    var item = new ObjProgress
                    {
                        ScanType = scanType,
                        Target = scanningType + ":" + scanReference,
                        IpAddress = ipAddress,
                        ScanReference = scanReference,
                        DbAction = dbAction
                    };
                    ProcessItem(item, conn);
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Error, ex, "Error processing scan queue (DB only)");
            }
        }

        /// <summary>
        /// Runs one pass. It returns early after a sleep when the queue is disabled or both key
        /// queues are empty. Otherwise it drains keys on one connection until none remain or the
        /// ClearQueue flag is seen. interrupted is true only when ClearQueue ran at the start of
        /// this pass.
        /// </summary>
        public void ProcessScanQueue(out bool interrupted)
        {
            interrupted = false;
            Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, "ProcessScanQueue: started");
            try
            {
                if (ProcessQueueChecks(ref interrupted)) return;
                using (var conn = _db.NewDbConnection())
                {
                    _db.OpenConn(conn);
                    while (TryDequeueKey(out string key))
                    {
                        Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, "ProcessScanQueue: dequeued " + key);
                        // A key whose item was already taken through an earlier duplicate key ends
                        // up here.
                        if (!Pending.TryRemove(key, out ObjProgress item))
                        {
                            Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, "ProcessScanQueue: key " + key + " not found in Pending");
                            continue;
                        }
                        // The item is already out of Pending at this point. If ProcessItem throws,
                        // the pass ends and this change is not queued again.
                        ProcessItem(item, conn);
                        // Checked after each item so a clear request stops the pass. The clear
                        // itself runs at the start of the next pass, through ProcessQueueChecks.
                        if (_scanConfig.TsysAsServersCache.ThisServer.ClearQueue)
                        {
                            Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, "ProcessScanQueue: interrupted due to ClearQueue flag");
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Error, ex, "Error during process scan queue");
            }
        }

        /// <summary>
        /// Dispatches on DbAction. Any value other than the three below does nothing.
        /// </summary>
        private void ProcessItem(ObjProgress item, IDbConnection connection)
        {
            switch (item.DbAction)
            {
                case DbAction.Insert: InsertInDb(item, connection); break;
                case DbAction.Update: UpdateInDb(item, connection); break;
                case DbAction.Delete: DeleteInDb(item, connection); break;
            }
        }

        /// <summary>
        /// Creates a row only if none exists for this server with the same non-empty target or the
        /// same non-empty IP and a scantype below 3. When both target and IP are empty nothing can
        /// match, so a row is always inserted.
        /// </summary>
        private void InsertInDb(ObjProgress item, IDbConnection connection)
        {
            Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, $"InsertInDb: target={item.Target}, scanRef={item.ScanReference}, prio={item.Priority}, type={item.ScanType}, ip={item.IpAddress}");
            
            var paramsArr = new IDbDataParameter[]
            {
                _db.NewDBParameter("@scanserver", _scanConfig.ThisServer),
                _db.NewDBParameter("@target", item.Target ?? string.Empty),
                _db.NewDBParameter("@ip", item.IpAddress ?? string.Empty),
                _db.NewDBParameter("@scantype", (int)item.ScanType),
                _db.NewDBParameter("@priority", item.Priority)
            };

            var dataTable = _db.ExecuteDataset(connection, @"
                MERGE tsysCurrentScans AS t
                USING (SELECT @scanserver AS scanserver,
                              @target AS target,
                              @ip AS IPAddress,
                              @scantype AS scantype,
                              @priority AS priority) AS s
                   ON t.scanserver = s.scanserver
                  AND ((t.target = s.target AND s.target <> '')
                        OR (t.IPAddress = s.IPAddress AND s.IPAddress <> ''))
                  AND t.scantype < 3
                WHEN NOT MATCHED THEN
                    INSERT (target, scanserver, priority, scantype, IPAddress)
                    VALUES (s.target, s.scanserver, s.priority, s.scantype, s.IPAddress)
                OUTPUT inserted.ScanID;
                ", paramsArr);

            // OUTPUT returns a row only when MERGE inserted, so a match leaves ScanReference as it
            // was. An existing reference is never overwritten.
            if (dataTable.Rows.Count > 0 && string.IsNullOrEmpty(item.ScanReference))
            {
                item.ScanReference = dataTable.Rows[0][0].ToString();
                Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, "InsertInDb: new ScanID assigned => " + item.ScanReference);
            }
        }

        /// <summary>
        /// Updates by ScanID when the reference parses as a long, for example "17". Otherwise, such
        /// as when the reference equals the target, it updates every row of this server with that
        /// target.
        /// </summary>
        private void UpdateInDb(ObjProgress item, IDbConnection connection)
        {
            Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, $"UpdateInDb: target={item.Target}, scanRef={item.ScanReference}, newType={item.ScanType}");
            
            if (!string.IsNullOrWhiteSpace(item.ScanReference) && long.TryParse(item.ScanReference, out long scanId))
            {
                _db.ExecuteNonQuery(connection, "UPDATE tsysCurrentScans SET scantype=@t WHERE ScanID=@id",
                    _db.NewDBParameter("@t", (int)item.ScanType),
                    _db.NewDBParameter("@id", scanId));
                return;
            }

            _db.ExecuteNonQuery(connection, "UPDATE tsysCurrentScans SET scantype=@t WHERE target=@target AND scanserver=@s",
                _db.NewDBParameter("@t", (int)item.ScanType),
                _db.NewDBParameter("@target", item.Target),
                _db.NewDBParameter("@s", _scanConfig.ThisServer));
        }

        /// <summary>
        /// Deletes by ScanID first. The target match for this server runs when the reference is
        /// blank or non-numeric, or when the ScanID delete removed nothing.
        /// </summary>
        private void DeleteInDb(ObjProgress item, IDbConnection connection)
        {
            Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, $"DeleteInDb: target={item.Target}, scanRef={item.ScanReference}");
            
            int num = 0;
            if (!string.IsNullOrWhiteSpace(item.ScanReference) && long.TryParse(item.ScanReference, out long scanId))
            {
                num = _db.ExecuteNonQuery(connection, "DELETE FROM tsysCurrentScans WITH (ROWLOCK) WHERE ScanID=@id",
                    _db.NewDBParameter("@id", scanId));
            }

            if (num == 0)
            {
                num = _db.ExecuteNonQuery(connection, "DELETE FROM tsysCurrentScans WITH (ROWLOCK) WHERE target = @target AND scanserver = @s",
                    _db.NewDBParameter("@target", item.Target),
                    _db.NewDBParameter("@s", _scanConfig.ThisServer));
            }

            // Zero rows after both attempts is only logged, and nothing is retried.
            if (num == 0)
            {
                Logger.Info($"Could not delete {item.Target} ({item.ScanReference})");
            }
        }

        /// <summary>
        /// Reports whether any current scan row, on any server, has a target starting with the
        /// ScannedBy name, which matches targets built by ProcessScanQueueDbOnly. Any database
        /// error returns true, so a failed check counts as busy.
        /// </summary>
        public bool IsScanTypeBusy(ScannedBy scanningType, LogSection logSection)
        {
            try
            {
                using (var conn = _db.NewDbConnection())
                {
                    _db.OpenConn(conn);
                    var dataTable = _db.ExecuteDataset(conn, "SELECT TOP 1 target FROM tsysCurrentScans WHERE target LIKE @scanningType", 
                        _db.NewDBParameter("@scanningType", scanningType.ToString() + "%"));

                    if (dataTable.Rows.Count > 0)
                    {
                        Logger.LogSection(logSection, LogLevel.Debug, $"One or more {scanningType} scans are running");
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(logSection, LogLevel.Error, ex, "Error looking for scan type in tsysCurrentScans");
            }
            return true;
        }

        /// <summary>
        /// Returns true when the caller should skip this pass. When the ClearQueue flag is set, it
        /// clears first and still checks the queues afterwards, since ClearQueue may have refilled
        /// them with re-queued in-process scans.
        /// </summary>
        private bool ProcessQueueChecks(ref bool interrupted)
        {
            if (_scanConfig.DisableScanQueue)
            {
                // Waits 5 seconds while disabled, and 1 second below when both queues are idle,
                // before telling the caller to skip.
                Thread.Sleep(5000);
                return true;
            }
            if (_scanConfig.TsysAsServersCache.ThisServer.ClearQueue)
            {
                Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, "ProcessQueueChecks: ClearQueue active");
                interrupted = true;
                ClearQueue();
            }
            if (_priorityKeys.IsEmpty && _normalKeys.IsEmpty)
            {
                Thread.Sleep(1000);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Interrupts every scanner and empties both wait queues, each under its own lock, along
        /// with Pending and both key queues. It then re-queues scans still in process as priority
        /// Inserts and clears this server's rows in the database. The finally block resumes every
        /// scanner even when a step throws, so a failed clear does not leave scanning stopped.
        /// </summary>
        private void ClearQueue()
        {
            Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, "ClearQueue: started");
            try
            {
                AssetRescanService.ClearScanQueue();
                IpScanMaster.Interrupt(_scanConfig, _db);
                _activeScanning.Interrupt();
                _adsiScheduleScanning.Interrupt();
                _performanceCounterScanning.Interrupt();
                
                lock (_computerWaitQueue.LockObject) { _computerWaitQueue.Clear(); }
                lock (_ipWaitQueue.LockObject) { _ipWaitQueue.Clear(); }
                Pending.Clear();
                string tmp;
                while (_priorityKeys.TryDequeue(out tmp)) { }
                while (_normalKeys.TryDequeue(out tmp)) { }

                Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, $"ClearQueue: restoring {_processTableManager.ProcessTable.Count} in-process entries");
                // Entries are keyed by scan reference with a (target, ip) value. Each becomes a
                // priority Insert, so its row is recreated after the database clear below once the
                // queue drains.
                foreach (var kvp in _processTableManager.ProcessTable)
                {
                    var (target, ip) = kvp.Value;
                    Enqueue(new ObjProgress
                    {
                        ScanReference = kvp.Key,
                        Target = target,
                        ScanType = ScanProgressType.ComputerScanning,
                        DbAction = DbAction.Insert,
                        Priority = true,
                        IpAddress = ip
                    });
                }

                Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, $"ClearQueue: restoring {IpProcessList.Count} IP process items");
                // Each IP becomes an Insert that uses the IP as its reference, target and address.
                foreach (var ip in IpProcessList)
                {
                    Enqueue(new ObjProgress
                    {
                        ScanReference = ip,
                        Target = ip,
                        ScanType = ScanProgressType.IpScan,
                        DbAction = DbAction.Insert,
                        Priority = true,
                        IpAddress = ip
                    });
                }

                // Runs after the in-memory re-queue, so the rows it removes are rebuilt from those
                // Inserts when the queue drains.
                using (var conn = _db.NewDbConnection())
                {
                    PrineMex.DL.Infrastructure.DB.Instance.OpenConn(conn);
                    _scanConfig.SqlRepository.ClearQueueForServer(PrineMex.DL.Infrastructure.DB.Instance, conn, ServiceStart.ScanConfig.ThisServer);
                    _scanConfig.SqlRepository.UpdateAsServersUpdateDate(PrineMex.DL.Infrastructure.DB.Instance, conn);
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Error, ex, "Error clearing scan queue");
            }
            finally
            {
                AssetRescanService.ResumeScanning();
                IpScanMaster.ResetInterrupt();
                _activeScanning.Continue();
                _adsiScheduleScanning.Continue();
                _performanceCounterScanning.Continue();
            }
            Logger.LogSection(LogSection.ScanProgressHelper, LogLevel.Debug, "ClearQueue: completed");
        }

        /// <summary>
        /// One buffered change to tsysCurrentScans. Coalesce changes these in place, so an instance
        /// held in Pending can still change until its key is dequeued.
        /// </summary>
        public sealed class ObjProgress
        {
            public DbAction DbAction;
            public bool Priority;
            public ScanProgressType ScanType;
            public string Target;
            public string IpAddress;
            public string ScanReference;
        }
    }
}
