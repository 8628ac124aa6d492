/*
 * Buffers incoming agent and push scans in a bounded in-memory queue shared by all instances, and
 * spills them to an "agentqueue" folder under the application base directory once the queue
 * reports it is full. Both Handle methods build an AgentQueueItem and pass it to EnqueueItem,
 * which either enqueues it or, while the overflow flag is set, writes it to disk.
 * QueueItemsFromDisk reads those files back in write-time order, deletes each file it handled, and
 * clears the flag only when every file found was enqueued. Consumers drain the queue through
 * TryDequeue.
 */
using System;
using PrineMex.BL.AgentScanQueue;
using PrineMex.BL.Echo;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IBL.Helper;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Zipping;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;

namespace PrineMex.Echo
{
    public class AgentScanQueueManager : IAgentScanQueueManager
    {
        private readonly ISystemInfoHelper _fileSystemInfo;
        /// <summary>
        /// Read once per process from the "AgentQueueMaxSize" setting, with 500 as the default
        /// passed to the reader; it sizes the static queue below.
        /// </summary>
        private static readonly int? MaxNumberOfEntriesPerQueue = ConfigurationReader.GetNullableIntSetting("AgentQueueMaxSize", 500);
        /// <summary>
        /// Static, so every manager instance shares one queue, while the lock object and overflow
        /// flag below belong to each instance.
        /// </summary>
        private static readonly IAgentScanQueue _scanQueue = new AgentScanQueue(MaxNumberOfEntriesPerQueue);
        private readonly object _queueLockObj = new object();
        /// <summary>
        /// Set when the queue refuses an item. While it is true, new items bypass the queue and go
        /// to disk, so they stay behind the older spilled items.
        /// </summary>
        private bool _isOverflowingToDisk;

        public AgentScanQueueManager(ISystemInfoHelper fileSystemInfo)
        {
            _fileSystemInfo = fileSystemInfo ?? throw new ArgumentNullException(nameof(fileSystemInfo));
        }

        public void HandleNewLsAgentScanFile(
            byte[] compressedData,
            Guid assetId,
            LsAgentScanSource lsAgentScanSource,
            DateTime scanDate)
        {
            if (compressedData == null)
            {
                return;
            }

            var agentQueueItem = AgentQueueItem.CreateForLsAgent(assetId, compressedData, lsAgentScanSource, scanDate);

            // The debug copy is written before enqueueing, whether the item is then queued,
            // spilled or dropped.
            WriteLsDebugFile(agentQueueItem);

            EnqueueItem(agentQueueItem);
        }

        /// <summary>
        /// Returns the created item even when it was spilled to disk or not stored at all; returns
        /// null only for null data.
        /// </summary>
        public AgentQueueItem HandleNewLsPushScanFile(
            string assetUnique,
            string uncompressedData,
            DateTime scanDate)
        {
            if (uncompressedData == null)
            {
                return null;
            }

            var agentQueueItem = AgentQueueItem.CreateForLsPush(assetUnique, uncompressedData, scanDate);

            EnqueueItem(agentQueueItem);

            return agentQueueItem;
        }

        public bool TryDequeue(out AgentQueueItem agentQueueItem)
        {
            return _scanQueue.TryDequeue(out agentQueueItem);
        }

        public int AmountOfScansInQueue => _scanQueue.Count;

        private void EnqueueItem(AgentQueueItem agentQueueItem)
        {
            // The flag is read under the lock, but the enqueue runs outside it; the queue's own
            // result decides whether this item must spill.
            lock (_queueLockObj)
            {
                if (_isOverflowingToDisk)
                {
                    StoreItemToTempLocation(agentQueueItem);
                    return;
                }
            }

            var queueResult = _scanQueue.Enqueue(agentQueueItem);

            // The item that hit the limit is not in the queue, so it is written to disk, and the
            // flag is raised for the items that follow.
            if (queueResult == EnqueueResult.MaxQueueSizeReached)
            {
                lock (_queueLockObj)
                {
                    _isOverflowingToDisk = true;
                    StoreItemToTempLocation(agentQueueItem);
                }
            }
        }

        public void QueueItemsFromDisk()
        {
            DirectoryInfo di = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "agentqueue"));
            if (!di.Exists)
            {
                return;
            }

            // Files are taken oldest first by last write time, so spilled scans are re-queued in
            // roughly arrival order. Only names containing "lsagent" are considered.
            var files = di.EnumerateFiles("*lsagent*").OrderBy(x => x.LastWriteTime).ToArray();
            if (files.Length == 0)
            {
                return;
            }

            int numberOfFilesOnDisk = 0;
            // At most 500 files are handled per call. With more files on disk the count below
            // cannot reach files.Length, so the flag stays set and a later call continues.
            var filesToProcess = files.Take(500);

            foreach (FileInfo file in filesToProcess)
            {
                {
                    var queueItem = CreateAgentQueueItemFromFile(file);
                    if (queueItem != null)
                    {
                        var enqueueResult = _scanQueue.Enqueue(queueItem);
                        if (enqueueResult == EnqueueResult.MaxQueueSizeReached)
                        {
                            // Breaking before the delete leaves the rejected file on disk for the
                            // next call.
                            break;
                        }

                        numberOfFilesOnDisk++;
                    }
                    else
                    {
                        Logger.LogSection(LogSection.ClientScan, LogLevel.Warning,
                            "Could not parse file " + file.FullName + " with size " + file.Length + " bytes.", LoggingType.File);
                    }

                    // Unparseable files are deleted too, after the warning, but they are not
                    // counted.
                    File.Delete(file.FullName);
                }
            }

            // Example: 3 files are found, 2 are parsed and enqueued, and 1 cannot be parsed. That
            // gives 2 != 3, so spilling continues until a call enqueues every file present.
            if (numberOfFilesOnDisk == files.Length)
            {
                lock (_queueLockObj)
                {
                    Logger.LogSection(LogSection.ClientScan, LogLevel.Audit,
                        "AgentScanQueue: stop overflowing to disk", LoggingType.File);
                    _isOverflowingToDisk = false;
                }
            }
        }

        /// <summary>
        /// Expects names shaped like "{guid}.{source}.…": the first dot-separated segment must
        /// parse as a Guid, and the second as an LsAgentScanSource name, ignoring case. Returns
        /// null when either is missing, empty or Unknown, or when reading throws. The file's last
        /// write time becomes the scan date.
        /// </summary>
        private static AgentQueueItem CreateAgentQueueItemFromFile(FileSystemInfo file)
        {
            try
            {
                ReadOnlySpan<char> file2 = file.Name.AsSpan();

                Guid assetId = Guid.Empty;
                LsAgentScanSource lsAgentScanSource = LsAgentScanSource.Unknown;
                // At most two segments are read. A name without a dot leaves the source Unknown,
                // so the file is rejected.
                for (int i = 0; i < 2; i++)
                {
                    ReadOnlySpan<char> readOnlySpan;
                    int num = file2.IndexOf('.');
                    if (num > -1)
                    {
                        readOnlySpan = file2.Slice(0, num);
                        file2 = file2.Slice(num + 1);
                    }
                    else
                    {
                        readOnlySpan = file2;
                    }
                    ReadOnlySpan<char> value = readOnlySpan;
                    if (i == 0)
                    {
                        Guid.TryParse(value, out assetId);
                    }
                    else
                    {
                        Enum.TryParse<LsAgentScanSource>(value, ignoreCase: true, out lsAgentScanSource);
                    }

                    if (num == -1)
                    {
                        break;
                    }
                }

                if (assetId == Guid.Empty || lsAgentScanSource == LsAgentScanSource.Unknown)
                {
                    return null;
                }

                byte[] data = File.ReadAllBytes(file.FullName);
                return AgentQueueItem.CreateForLsAgent(assetId, data, lsAgentScanSource, file.LastWriteTime);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.ClientScan, LogLevel.Warning, ex, (string)null, LoggingType.File);
                return null;
            }
        }

        private void StoreItemToTempLocation(AgentQueueItem e)
        {
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "agentqueue");
            // Space is checked here and again after the directory is created. When too little is
            // available, the item is not stored anywhere.
            if (_fileSystemInfo.IsEnoughDiskSpaceAvailable(file, 512))
            {
                TempStoreAgentQueueItem(file, e);
            }
        }

        private void WriteLsDebugFile(AgentQueueItem e)
        {
            var debugConfigValue = ConfigurationManager.AppSettings["DebugScanFile"];
            // Only the exact value "1" enables debug dumps.
            if (debugConfigValue == null || debugConfigValue != "1")
            {
                return;
            }
            var debugFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "debug");
            DebugStoreAgentQueueItem(debugFile, e);
        }

        private void DebugStoreAgentQueueItem(string directory, AgentQueueItem e)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(directory))
                {
                    return;
                }

                Directory.CreateDirectory(directory);

                if (!_fileSystemInfo.IsEnoughDiskSpaceAvailable(directory, 512))
                {
                    return;
                }
                Guid assetId = e.AssetId;

                // With an empty asset id the file is just "lsagent.txt"; otherwise it is
                // "{guid}.lsagent.txt". Each asset's dump overwrites its previous one.
                string assetIdString = assetId != Guid.Empty ? assetId + "." : string.Empty;
                var fileName = assetIdString + "lsagent.txt";
                var filePath = Path.Combine(directory, fileName);
                // The content is decompressed and decoded as UTF-8 through the item's GetScanData.
                File.WriteAllText(filePath, e.GetScanData(
                    ZippingUtils.Decompress,
                    Encoding.UTF8));
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.ClientScan, LogLevel.Error, "Could not save scan to file: " + ex.Message + ". LsAgent AssetKey:" + e.AssetId, LoggingType.File);
            }
        }

        private void TempStoreAgentQueueItem(string directory, AgentQueueItem e)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(directory))
                {
                    return;
                }

                Directory.CreateDirectory(directory);

                if (!_fileSystemInfo.IsEnoughDiskSpaceAvailable(directory, 512))
                {
                    return;
                }

                // Only compressed items with a non-empty asset id are written, because the file
                // name must carry the id for CreateAgentQueueItemFromFile. Any other item is
                // dropped without a log entry.
                if (e.IsCompressed && e.CompressedData != null)
                {
                    Guid assetId = e.AssetId;
                    if (assetId != Guid.Empty)
                    {
                        // The source is written as its lowercased description, and the name ends
                        // in ".lsagent.gzip" so the "*lsagent*" search finds it.
                        var sourceDescription = e.LsAgentScanSource.GetDescription().ToLower();
                        var fileName = $"{assetId}.{sourceDescription}.lsagent.gzip";
                        var filePath = Path.Combine(directory, fileName);
                        File.WriteAllBytes(filePath, e.CompressedData);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.ClientScan, LogLevel.Warning, ex,
                    "Error while trying to write file for asset " + e.AssetId + " to disk", LoggingType.File);
            }
        }
    }
}
